#region
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using MideTec;
using Plugin;
using System.Linq;
using ConfigurationClass = PriveTix.ConfigurationClass;
#endregion

namespace AdminClient
{
    /// <summary>
    /// All state of one synchronisation run lives in the fields below. The lists start empty and
    /// are filled during one OKButtonClick, and apart from the candidate dictionaries that
    /// AddAdditionalMember clears, nothing empties them, so a second OK on the same instance starts
    /// with what the first run left behind.
    /// </summary>
    public class LusdSynchronizeSelection : Form
    {
        /// <summary>
        /// Designer container released in Dispose; InitializeComponent here does not assign it, so
        /// Dispose skips it while it stays null.
        /// </summary>
        private IContainer components;

        private Button PupilFormatButton;
        private Button TeacherFormatButton;
        /// <summary>
        /// Runs InformationBackgroundWorkerDoWork, the comparison of file and platform data. Its
        /// RunWorkerCompleted handler is attached in OKButtonClick, not in InitializeComponent.
        /// </summary>
        private BackgroundWorker InformationBackgroundWorker;
        /// <summary>
        /// Runs StartSync off the UI thread; its completion handler is also attached in
        /// OKButtonClick, just before RunWorkerAsync.
        /// </summary>
        private BackgroundWorker SyncBackgroundWorker;
                
        private CheckBox FirstLineInPupilFileIsHeadlineCheckBox;
        private CheckBox FirstLineInTeacherFileIsHeadlineCheckBox;
        private Button DismissButton;
        private Button OKButton;
        private TextBox PupilsFilePathTextBox;
        private Button SelectPupilsFilePathButton;
        private GroupBox PupilsGroupBox;
        private TextBox TeacherFilePathTextBox;
        private Button SelectTeacherFilePathButton;
        private GroupBox TeacherFileGroupBox;
        private Label MainLabel;
        private GroupBox AdditionalMemberGroupBox;
        private Button AddinonalMemberFormatButton;
        private CheckBox FirstLineInAdditionalMemberFileIsHeadlineCheckBox;
        private Button SelectAdditionalMemberFilePathButton;
        private TextBox AdditionalMemberFilePathTextBox;
        /// <summary>
        /// Static so the public static helpers (ChangeUidForTeacher, ChangeUidForClass,
        /// IsLoginAvaiable) can reach it. Keyed by UidIndex and rebuilt by
        /// GetLocalWebweaverUserList. Until that has run it is null, so IsLoginAvaiable throws
        /// NullReferenceException, which CreateWebweaverUserName catches and answers with an empty
        /// string.
        /// </summary>
        private static Dictionary<string, WebweaverUser> localWebweaverUserList;
        /// <summary>
        /// Number of items put into one request by the chunking loops. Those loops call
        /// GetRange(count, this value), which needs that many items left in the list; with 1 this
        /// holds for every list length, so each request carries exactly one teacher, pupil, class
        /// or delta.
        /// </summary>
        private int maxListSizeForConnection = 1;
        /// <summary>
        /// Filter index shared by the three file pickers, so each opens on the filter picked last.
        /// OpenFileDialog counts filters from 1, so the start value selects the first filter.
        /// </summary>
        private int memberFileFilterIndex = 1;
        /// <summary>
        /// Set in OKButtonClick when an additional-teacher path is typed; it decides whether
        /// AddAdditionalMember runs after the main sync. Nothing in this form sets it back to
        /// false.
        /// </summary>
        private bool additionalMemberListExists = false;
        /// <summary>
        /// True unless both the teacher and the pupil path are empty. When true, both files must
        /// exist, since File.Exists is checked on each path.
        /// </summary>
        private bool normalMemberListsExists = false;
        /// <summary>
        /// The three handle flags are set in OKButtonClick only after the user has confirmed the
        /// matching, new-entries, delta or delete dialog. StartSync reads them on the worker
        /// thread, and OKButtonClick starts that worker only when at least one of them is true.
        /// </summary>
        private bool handleNewElementsAllowed = false;
        private bool handleDeltaElementsAllowed = false;
        private bool handleDeleteElementsAllowed = false;
        /// <summary>
        /// Cleared by StartSync at the first step that fails; the later steps and the success
        /// message are then left out.
        /// </summary>
        private bool syncSucceeded = true;
        /// <summary>
        /// Set while a request that threw (or got RETRY) is sent once more (Again): a second failure
        /// then gives false (null) instead of a further call.
        /// </summary>
        private bool retrying;
        /// <summary>
        /// Candidate pairs from the name comparison: an entry in a platform dictionary and the
        /// entry with the same int key in the matching file dictionary form one pair. One file
        /// entry can appear under several keys, once for every platform user whose names it
        /// resembles. The four dictionaries are handed by ref to ShowMatchingPersonsDialog.
        /// </summary>
        private Dictionary<int, WebweaverUser> matchingWebweaverPupil = new Dictionary<int, WebweaverUser>();
        private Dictionary<int, WebweaverUser> matchingWebweaverTeacher = new Dictionary<int, WebweaverUser>();
        private Dictionary<int, LusdPupil> matchingLusdPupil = new Dictionary<int, LusdPupil>();
        private Dictionary<int, LusdTeacher> matchingLusdTeacher = new Dictionary<int, LusdTeacher>();

        /// <summary>
        /// Class accounts keyed by login, filled by CheckForMappings and CheckForNewElements.
        /// CheckClassChangeTeacher reads it with the indexer, which throws KeyNotFoundException for
        /// a membership login that is missing here, so it must be filled before
        /// CheckForDeltaElements runs.
        /// </summary>
        private Dictionary<string, WebweaverUser> webweaverClassesDictionary = new Dictionary<string, WebweaverUser>();
        /// <summary>
        /// Pairs the user confirmed in ShowMatchingPersonsDialog, platform user to file entry.
        /// StartSync gives these platform users the file's uid, CheckForDeleteElements spares them,
        /// and ShowDeltaElemetsDialog receives them.
        /// </summary>
        private Dictionary<WebweaverUser, LusdTeacher> sameNameTeacherDictionary = new Dictionary<WebweaverUser, LusdTeacher>();
        private Dictionary<WebweaverUser, LusdPupil> sameNamePupilDictionary = new Dictionary<WebweaverUser, LusdPupil>();
        
        /// <summary>
        /// Class changes found by CheckForDeltaElements and by the pair checks in OKButtonClick.
        /// After the delta dialog returns OK, both lists are replaced by the entries selected
        /// there.
        /// </summary>
        private List<LusdPupilDelta> deltaPupilList = new List<LusdPupilDelta>();
        private List<LusdTeacherDelta> deltaTeacherList = new List<LusdTeacherDelta>();
        /// <summary>
        /// Platform users whose uid no file entry carries. The delete dialog shows them; its
        /// selection goes to selectedTeacherList and selectedPupilList, which StartSync actually
        /// deletes.
        /// </summary>
        private List<LusdPersonDelete> deletePupilList = new List<LusdPersonDelete>();
        private List<LusdPersonDelete> deleteTeacherList = new List<LusdPersonDelete>();
        /// <summary>
        /// Every account created by ImportNewClasses, ImportNewTeachers or ImportNewPupils adds its
        /// login and generated password here, before the request is sent. ShowAndSaveNewPasswords
        /// turns this list into the password file.
        /// </summary>
        private List<SynchronizeElementPassword> newElementsPasswordList = new List<SynchronizeElementPassword>();
        /// <summary>
        /// File entries with no platform counterpart, neither by uid nor by name; InsertNewElements
        /// creates them, plus the teachers and pupils the user declared as new in the matching
        /// dialog.
        /// </summary>
        private List<LusdClasses> newClassList = new List<LusdClasses>();
        private List<LusdPupil> newPupilList = new List<LusdPupil>();
        private List<LusdTeacher> newTeacherList = new List<LusdTeacher>();
        /// <summary>
        /// The users ticked in the delete dialog. StartSync deletes these, not the complete delete
        /// lists.
        /// </summary>
        private List<WebweaverUser> selectedTeacherList = new List<WebweaverUser>();
        private List<WebweaverUser> selectedPupilList = new List<WebweaverUser>();

        /// <summary>
        /// Folder of the last chosen file, shared by all three pickers; while it is empty, the
        /// pickers start in the user's personal folder.
        /// </summary>
        private string memberFilePath = string.Empty;
        /// <summary>
        /// Modal progress forms shown while each worker runs. Their ShowDialog returns only when
        /// the worker's completion handler sets DialogResult and hides them, which is what makes
        /// OKButtonClick wait for the worker.
        /// </summary>
        private SynchronizeInformationProgress synchronizeInformationProgress = new SynchronizeInformationProgress();
        private SynchronizeProgress synchronizeProgressForm = new SynchronizeProgress();

        #region Constructor & Destructor

        /// <summary>
        /// Releases the designer container when disposing; base.Dispose then disposes the form's
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Designer layout: three group boxes, each with a path text box, a picker button, a format
        /// button and a headline check box, plus the OK and cancel buttons. The headline boxes
        /// start checked. The texts set here are replaced by resource strings in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainLabel = new System.Windows.Forms.Label();
            this.TeacherFileGroupBox = new System.Windows.Forms.GroupBox();
            this.TeacherFormatButton = new System.Windows.Forms.Button();
            this.FirstLineInTeacherFileIsHeadlineCheckBox = new System.Windows.Forms.CheckBox();
            this.SelectTeacherFilePathButton = new System.Windows.Forms.Button();
            this.TeacherFilePathTextBox = new System.Windows.Forms.TextBox();
            this.PupilsGroupBox = new System.Windows.Forms.GroupBox();
            this.PupilFormatButton = new System.Windows.Forms.Button();
            this.FirstLineInPupilFileIsHeadlineCheckBox = new System.Windows.Forms.CheckBox();
            this.SelectPupilsFilePathButton = new System.Windows.Forms.Button();
            this.PupilsFilePathTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.SyncBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.InformationBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.AdditionalMemberGroupBox = new System.Windows.Forms.GroupBox();
            this.AddinonalMemberFormatButton = new System.Windows.Forms.Button();
            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox = new System.Windows.Forms.CheckBox();
            this.SelectAdditionalMemberFilePathButton = new System.Windows.Forms.Button();
            this.AdditionalMemberFilePathTextBox = new System.Windows.Forms.TextBox();
            this.TeacherFileGroupBox.SuspendLayout();
            this.PupilsGroupBox.SuspendLayout();
            this.AdditionalMemberGroupBox.SuspendLayout();
            this.SuspendLayout();

            this.MainLabel.Location = new System.Drawing.Point(12, 9);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(483, 41);
            this.MainLabel.TabIndex = 0;

            this.TeacherFileGroupBox.Controls.Add(this.TeacherFormatButton);
            this.TeacherFileGroupBox.Controls.Add(this.FirstLineInTeacherFileIsHeadlineCheckBox);
            this.TeacherFileGroupBox.Controls.Add(this.SelectTeacherFilePathButton);
            this.TeacherFileGroupBox.Controls.Add(this.TeacherFilePathTextBox);
            this.TeacherFileGroupBox.Location = new System.Drawing.Point(12, 53);
            this.TeacherFileGroupBox.Name = "TeacherFileGroupBox";
            this.TeacherFileGroupBox.Size = new System.Drawing.Size(483, 79);
            this.TeacherFileGroupBox.TabIndex = 1;
            this.TeacherFileGroupBox.TabStop = false;
            this.TeacherFileGroupBox.Text = "Datei Lehrer";

            this.TeacherFormatButton.Location = new System.Drawing.Point(6, 45);
            this.TeacherFormatButton.Name = "TeacherFormatButton";
            this.TeacherFormatButton.Size = new System.Drawing.Size(128, 23);
            this.TeacherFormatButton.TabIndex = 2;
            this.TeacherFormatButton.Text = "Datenformat";
            this.TeacherFormatButton.UseVisualStyleBackColor = true;
            this.TeacherFormatButton.Click += new System.EventHandler(this.TeacherFormatButtonClick);

            this.FirstLineInTeacherFileIsHeadlineCheckBox.Checked = true;
            this.FirstLineInTeacherFileIsHeadlineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FirstLineInTeacherFileIsHeadlineCheckBox.Location = new System.Drawing.Point(140, 46);
            this.FirstLineInTeacherFileIsHeadlineCheckBox.Name = "FirstLineInTeacherFileIsHeadlineCheckBox";
            this.FirstLineInTeacherFileIsHeadlineCheckBox.Size = new System.Drawing.Size(337, 24);
            this.FirstLineInTeacherFileIsHeadlineCheckBox.TabIndex = 3;
            this.FirstLineInTeacherFileIsHeadlineCheckBox.Text = "Erste Zeile enthält Spaltenüberschriften";
            this.FirstLineInTeacherFileIsHeadlineCheckBox.UseVisualStyleBackColor = true;

            this.SelectTeacherFilePathButton.Location = new System.Drawing.Point(389, 17);
            this.SelectTeacherFilePathButton.Name = "SelectTeacherFilePathButton";
            this.SelectTeacherFilePathButton.Size = new System.Drawing.Size(88, 23);
            this.SelectTeacherFilePathButton.TabIndex = 1;
            this.SelectTeacherFilePathButton.Text = "Wählen";
            this.SelectTeacherFilePathButton.UseVisualStyleBackColor = true;
            this.SelectTeacherFilePathButton.Click += new System.EventHandler(this.SelectTeacherFilePathButtonClick);

            this.TeacherFilePathTextBox.Location = new System.Drawing.Point(6, 19);
            this.TeacherFilePathTextBox.Name = "TeacherFilePathTextBox";
            this.TeacherFilePathTextBox.Size = new System.Drawing.Size(377, 20);
            this.TeacherFilePathTextBox.TabIndex = 0;

            this.PupilsGroupBox.Controls.Add(this.PupilFormatButton);
            this.PupilsGroupBox.Controls.Add(this.FirstLineInPupilFileIsHeadlineCheckBox);
            this.PupilsGroupBox.Controls.Add(this.SelectPupilsFilePathButton);
            this.PupilsGroupBox.Controls.Add(this.PupilsFilePathTextBox);
            this.PupilsGroupBox.Location = new System.Drawing.Point(12, 138);
            this.PupilsGroupBox.Name = "PupilsGroupBox";
            this.PupilsGroupBox.Size = new System.Drawing.Size(483, 81);
            this.PupilsGroupBox.TabIndex = 2;
            this.PupilsGroupBox.TabStop = false;
            this.PupilsGroupBox.Text = "Datei Schüler";

            this.PupilFormatButton.Location = new System.Drawing.Point(6, 45);
            this.PupilFormatButton.Name = "PupilFormatButton";
            this.PupilFormatButton.Size = new System.Drawing.Size(128, 23);
            this.PupilFormatButton.TabIndex = 2;
            this.PupilFormatButton.Text = "Datenformat";
            this.PupilFormatButton.UseVisualStyleBackColor = true;
            this.PupilFormatButton.Click += new System.EventHandler(this.PupilFormatButtonClick);

            this.FirstLineInPupilFileIsHeadlineCheckBox.Checked = true;
            this.FirstLineInPupilFileIsHeadlineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FirstLineInPupilFileIsHeadlineCheckBox.Location = new System.Drawing.Point(140, 45);
            this.FirstLineInPupilFileIsHeadlineCheckBox.Name = "FirstLineInPupilFileIsHeadlineCheckBox";
            this.FirstLineInPupilFileIsHeadlineCheckBox.Size = new System.Drawing.Size(337, 24);
            this.FirstLineInPupilFileIsHeadlineCheckBox.TabIndex = 3;
            this.FirstLineInPupilFileIsHeadlineCheckBox.Text = "Erste Zeile enthält Spaltenüberschriften";
            this.FirstLineInPupilFileIsHeadlineCheckBox.UseVisualStyleBackColor = true;

            this.SelectPupilsFilePathButton.Location = new System.Drawing.Point(389, 17);
            this.SelectPupilsFilePathButton.Name = "SelectPupilsFilePathButton";
            this.SelectPupilsFilePathButton.Size = new System.Drawing.Size(88, 23);
            this.SelectPupilsFilePathButton.TabIndex = 1;
            this.SelectPupilsFilePathButton.Text = "Wählen";
            this.SelectPupilsFilePathButton.UseVisualStyleBackColor = true;
            this.SelectPupilsFilePathButton.Click += new System.EventHandler(this.SelectPupilsFilePathButtonClick);

            this.PupilsFilePathTextBox.Location = new System.Drawing.Point(6, 19);
            this.PupilsFilePathTextBox.Name = "PupilsFilePathTextBox";
            this.PupilsFilePathTextBox.Size = new System.Drawing.Size(377, 20);
            this.PupilsFilePathTextBox.TabIndex = 0;

            this.OKButton.Location = new System.Drawing.Point(96, 326);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(103, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "Weiter";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);

            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DismissButton.Location = new System.Drawing.Point(316, 326);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(103, 23);
            this.DismissButton.TabIndex = 4;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);

            this.SyncBackgroundWorker.WorkerReportsProgress = true;
            this.SyncBackgroundWorker.DoWork += new DoWorkEventHandler(this.SyncBackgroundWorkerDoWork);
            this.InformationBackgroundWorker.DoWork += new DoWorkEventHandler(this.InformationBackgroundWorkerDoWork);

            this.AdditionalMemberGroupBox.Controls.Add(this.AddinonalMemberFormatButton);
            this.AdditionalMemberGroupBox.Controls.Add(this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox);
            this.AdditionalMemberGroupBox.Controls.Add(this.SelectAdditionalMemberFilePathButton);
            this.AdditionalMemberGroupBox.Controls.Add(this.AdditionalMemberFilePathTextBox);
            this.AdditionalMemberGroupBox.Location = new System.Drawing.Point(13, 225);
            this.AdditionalMemberGroupBox.Name = "AdditionalMemberGroupBox";
            this.AdditionalMemberGroupBox.Size = new System.Drawing.Size(483, 81);
            this.AdditionalMemberGroupBox.TabIndex = 4;
            this.AdditionalMemberGroupBox.TabStop = false;
            this.AdditionalMemberGroupBox.Text = "Datei zusätzlicher Lehrer (optional)";

            this.AddinonalMemberFormatButton.Location = new System.Drawing.Point(6, 45);
            this.AddinonalMemberFormatButton.Name = "AddinonalMemberFormatButton";
            this.AddinonalMemberFormatButton.Size = new System.Drawing.Size(128, 23);
            this.AddinonalMemberFormatButton.TabIndex = 2;
            this.AddinonalMemberFormatButton.Text = "Datenformat";
            this.AddinonalMemberFormatButton.UseVisualStyleBackColor = true;
            this.AddinonalMemberFormatButton.Click += new System.EventHandler(this.AddinonalMemberFormatButton_Click);

            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox.Checked = true;
            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox.Location = new System.Drawing.Point(140, 45);
            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox.Name = "FirstLineInAdditionalMemberFileIsHeadlineCheckBox";
            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox.Size = new System.Drawing.Size(337, 24);
            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox.TabIndex = 3;
            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox.Text = "Erste Zeile enthält Spaltenüberschriften";
            this.FirstLineInAdditionalMemberFileIsHeadlineCheckBox.UseVisualStyleBackColor = true;

            this.SelectAdditionalMemberFilePathButton.Location = new System.Drawing.Point(389, 17);
            this.SelectAdditionalMemberFilePathButton.Name = "SelectAdditionalMemberFilePathButton";
            this.SelectAdditionalMemberFilePathButton.Size = new System.Drawing.Size(88, 23);
            this.SelectAdditionalMemberFilePathButton.TabIndex = 1;
            this.SelectAdditionalMemberFilePathButton.Text = "Wählen";
            this.SelectAdditionalMemberFilePathButton.UseVisualStyleBackColor = true;
            this.SelectAdditionalMemberFilePathButton.Click += new System.EventHandler(this.SelectAdditionalMemberFilePathButton_Click);

            this.AdditionalMemberFilePathTextBox.Location = new System.Drawing.Point(6, 19);
            this.AdditionalMemberFilePathTextBox.Name = "AdditionalMemberFilePathTextBox";
            this.AdditionalMemberFilePathTextBox.Size = new System.Drawing.Size(377, 20);
            this.AdditionalMemberFilePathTextBox.TabIndex = 0;

            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DismissButton;
            this.ClientSize = new System.Drawing.Size(512, 382);
            this.Controls.Add(this.AdditionalMemberGroupBox);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.PupilsGroupBox);
            this.Controls.Add(this.TeacherFileGroupBox);
            this.Controls.Add(this.MainLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LusdSynchronizeSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronisation - Dateiauswahl";

            this.TeacherFileGroupBox.ResumeLayout(false);
            this.TeacherFileGroupBox.PerformLayout();
            this.PupilsGroupBox.ResumeLayout(false);
            this.PupilsGroupBox.PerformLayout();
            this.AdditionalMemberGroupBox.ResumeLayout(false);
            this.AdditionalMemberGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the controls, then replaces every visible text with a resource string, so the
        /// form shows the resource language rather than the designer's German texts.
        /// </summary>
        public LusdSynchronizeSelection()
        {
            InitializeComponent();
            
			MainLabel.Text = MideTec.WebweaverResources.GetString("Admin.LusdSyncronizeSelectionForm.MainLabel.Text");
            TeacherFileGroupBox.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.TeacherFileGroupBox.Text");
            PupilsGroupBox.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.PupilsGroupBox.Text");
            AdditionalMemberGroupBox.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.AdditionalMemberGroupBox.Text");
            SelectPupilsFilePathButton.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectPupilsFilePathButton.Text");
            SelectTeacherFilePathButton.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectTeacherFilePathButton.Text");
            SelectAdditionalMemberFilePathButton.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectFilePathButton.Text");
            FirstLineInPupilFileIsHeadlineCheckBox.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.FirstLineInPupilFileIsHeadlineCheckBox.Text");
            FirstLineInTeacherFileIsHeadlineCheckBox.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.FirstLineInTeacherFileIsHeadlineCheckBox.Text");
            FirstLineInAdditionalMemberFileIsHeadlineCheckBox.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.FirstLineInFileIsHeadlineCheckBox.Text");
            OKButton.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            // The three format buttons share one resource key, so they always show the same
            // caption.
            TeacherFormatButton.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.FormatButton.Text");
            PupilFormatButton.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.FormatButton.Text");
            AddinonalMemberFormatButton.Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.FormatButton.Text");
            Text = MideTec.WebweaverResources.GetString("Admin.LusdSynchronizeSelectionFormTitle.Text");
        }

        #region Public Functions ( Menu File )

        /// <summary>
        /// Sends one set_user request that gives the platform account webweaverUser.Login the uid
        /// strTeacherUid. Returns true when the server reports success, false after an error
        /// message, and false without any message when an exception occurs, since the outer catch
        /// swallows it. Static so it can be used without a form instance; it writes into
        /// localWebweaverUserList, which must already be built.
        /// </summary>
        public static bool ChangeUidForTeacher(WebweaverUser webweaverUser, string strTeacherUid)
        {
            try
            {
                // Request layout used by every call in this form: session, options and a focus on
                // the institution's administration, then one method group per change.
                string[][][] requestParams =
                {
                    DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId),
                    DataTypes.SetOptions(string.Empty),
                    DataTypes.SetFocus("administration", Plugin.PluginClass.Institution),
                    new[]
                    {
                        new[] { "method", "set_user" },
                        new[] { "login", webweaverUser.Login },
                        new[] { "uid", strTeacherUid }
                    }
                };

                var webServiceCaller = new PriveTix.WebServiceCaller();
                // The reply is cast to Hashtable; a reply of another type throws
                // InvalidCastException and ends in the outer catch, which returns false.
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(requestParams));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    // Each successful reply carries the session id that the next request must
                    // send, so it is stored before anything else.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    // Walks user_0 up to user_(n-1), n being the number of returned parameters.
                    // Entries that are not Hashtables are skipped, and an exception for one entry
                    // is swallowed so the next index is still tried.
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                var memberIndex = -1;
                                // The local list is searched by login, because the uid is what
                                // changed; only users already present in
                                // MainForm.WebweaverUserList are refreshed.
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                        break;
                                    }
                                }

                                if (memberIndex >= 0)
                                {
                                    // The old object is removed and the reply's version added
                                    // through MainForm.AddWebweaverUser; localWebweaverUserList
                                    // and WebweaverTeacherDictionary get it under the new uid
                                    // index. An entry stored under the old uid index is not
                                    // removed from those dictionaries.
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                    localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    MainForm.WebweaverTeacherDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // True even when no user entry could be applied locally; success depends on
                    // the server's result alone.
                    return true;
                }
                // Server-side refusal: WebweaverErrorMessages turns the returned error code into
                // text for the message box.
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception ex)
            {
            }
            // Reached only from the outer catch, after an exception.
            return false;
        }

        /// <summary>
        /// Lists every class name in LusdClasses.ClassesDictionary whose class teacher has this
        /// combined name; the list is empty when the teacher leads no class. The string comparison
        /// is exact and case-sensitive, so the name from the pupil file has to match the teacher's
        /// CombinedName character for character.
        /// </summary>
        public static List<string> GetClassesForTeacher(string teacherCombinedName)
        {
            var classIdList = new List<string>();
            foreach (var classEntry in LusdClasses.ClassesDictionary.Values)
            {
                if (classEntry.ClassTeacherCombinedName == teacherCombinedName)
                {
                    classIdList.Add(classEntry.ClassName);
                }
            }
            return classIdList;
        }

        /// <summary>
        /// Gives a class account the uid LusdClasses.GenerateID builds from its full name and
        /// returns that id. Returns an empty string when the full name is empty, when the server
        /// refuses (after a message) or when an exception occurs.
        /// </summary>
        public static string ChangeUidForClass(WebweaverUser webweaverUser)
        {
            // Without a full name there is nothing to build an id from, so no request is sent.
            if (string.IsNullOrEmpty(webweaverUser.FullName)) return string.Empty;

            // The old uid index is kept so the local dictionaries can drop the entry stored under
            // it once the reply has arrived.
            var strClassUid = webweaverUser.UidIndex;
            var newClassId = LusdClasses.GenerateID(webweaverUser.FullName);
            try
            {
                string[][][] requestParams =
                {
                    DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId),
                    DataTypes.SetOptions(string.Empty),
                    DataTypes.SetFocus("administration", Plugin.PluginClass.Institution),
                    new[]
                    {
                        new[] { "method", "set_user" },
                        new[] { "login", webweaverUser.Login },
                        new[] { "uid", newClassId }
                    }
                };

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(requestParams));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                var memberIndex = -1;
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                        break;
                                    }   
                                }
                                if (memberIndex >= 0)
                                {
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                    // Remove then Add moves the entry to its new key. Add throws
                                    // when the new key exists already; the inner catch then skips
                                    // the remaining updates for this entry.
                                    localWebweaverUserList.Remove(strClassUid);
                                    localWebweaverUserList.Add(newWebWeaverUserEntry.UidIndex, newWebWeaverUserEntry);
                                    MainForm.WebweaverClassDictionary.Remove(strClassUid);
                                    MainForm.WebweaverClassDictionary.Add(newWebWeaverUserEntry.UidIndex, newWebWeaverUserEntry);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                                                      
                        }
                    }
                    // The caller, CheckForNewElements, copies this id into the local object's Uid.
                    return newClassId;
                }
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Single-name form, used for class names and for one name part at a time: the name becomes
        /// the only part and no dot is added.
        /// </summary>
        public static string CreateWebweaverUserName(string userName, string strRepaceSpace, bool bNew)
        {
            if (string.IsNullOrEmpty(userName)) return string.Empty;
            return CreateWebweaverUserName(userName, string.Empty, strRepaceSpace, bNew);
        }

        /// <summary>
        /// Builds a login from two names. Each non-empty part goes through
        /// StringHandler.NormaliseString with strReplaceSpace, and the parts are joined with a dot.
        /// With bNew false that is the result, which the name comparisons use. With bNew true a
        /// counter is appended until no user in localWebweaverUserList has that login plus the
        /// institution's domain. Returns an empty string when both names are empty or an exception
        /// occurs.
        /// </summary>
        public static string CreateWebweaverUserName(string firstName, string name, string strReplaceSpace, bool bNew)
        {
            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(name)) return string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(firstName))
                {
                    firstName = StringHandler.NormaliseString(firstName, strReplaceSpace);
                }

                if (!string.IsNullOrEmpty(name))
                {
                    name = StringHandler.NormaliseString(name, strReplaceSpace);
                }

                // With normalised parts A and B the result is "A.B"; with B empty it is just "A".
                var newLogin = string.IsNullOrEmpty(name) ? firstName : firstName + "." + name;
                if (!bNew) return newLogin;

                int i = 0;

                string strTestLogin = newLogin;
                // The domain is the institution's text from its '@' on. Without '@', IndexOf gives
                // -1, Substring throws, and the catch returns an empty string.
                string strDomain = Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"));
                string strEmail = strTestLogin + strDomain;
                // Example: "a.b@dom" is taken and "a.b1@dom" is free, so the result is "a.b1". The
                // returned login carries no domain, and the counter starts at 1.
                while (!IsLoginAvaiable(strEmail))
                {
                    i++;
                    strTestLogin = newLogin + i;
                    strEmail = strTestLogin + strDomain;
                }
                return strTestLogin;
            }
            catch (Exception ex)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Like GetClassesForTeacher but returns only the first matching class name in dictionary
        /// order, or an empty string. Callers that need one class per teacher (moderator requests,
        /// mappings, password file) use it, so a teacher leading two classes is handled there with
        /// the first one only.
        /// </summary>
        public static string GetClassForTeacher(string teacherCombinedName)
        {
            foreach (var classEntry in LusdClasses.ClassesDictionary.Values)
            {
                if (classEntry.ClassTeacherCombinedName == teacherCombinedName)
                {
                    return classEntry.ClassName;
                }
            }
            return string.Empty;
        }
        #endregion

        #region Private Functions ( Menu File )

        #region Static

        /// <summary>
        /// Shows an exception's message and stack trace in a plain message box.
        /// </summary>
        static void ShowErrorMessage(Exception ex)
        {
            MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
        }

        //Loginname darf nur ein mal vorhanden sein
        static bool IsLoginAvaiable(string login)
        {
            // Linear search over all locally known users. The login passed in must include the
            // domain, as CreateWebweaverUserName supplies it, and the comparison is
            // case-sensitive. Throws NullReferenceException while localWebweaverUserList is still
            // null.
            foreach(var user in localWebweaverUserList.Values)
            {
                if (user.Login == login) return false;
            } 
            return true;
        }

        /// <summary>
        /// Returns the id of the mapping whose name, lowercased and trimmed, equals classId and
        /// whose Type equals roleId, or 0 when there is none. The cached MappingList is searched
        /// first; only on a miss is it reloaded with GetMappingList and searched again, so one
        /// lookup costs at most one request. classId is compared as given, so an id with capitals
        /// or outer spaces never matches. Callers treat 0 as "no mapping".
        /// </summary>
        static int GetMappingIdForClassRole(string classId, int roleId)
        {
            foreach (var mappingEntry in WebweaverUser.MappingList.Values)
            {
                if (mappingEntry.Name.ToLower().Trim() == classId && mappingEntry.Type == roleId) return mappingEntry.Id;
            }
            WebweaverUser.GetMappingList();
            foreach (var mappingEntry in WebweaverUser.MappingList.Values)
            {
                if (mappingEntry.Name.ToLower().Trim() == classId && mappingEntry.Type == roleId)
                    return mappingEntry.Id;
            }
            return 0;
        }

        /// <summary>
        /// Wraps a platform pupil for the delete list and records its class from memberships of
        /// type 19, the type ImportNewClasses gives class accounts. With several such memberships
        /// the last one in MemberOf wins.
        /// </summary>
        static LusdPersonDelete GetPupilData(WebweaverUser webweaverUser)
        {
            var pupilEntry = new LusdPersonDelete();
            pupilEntry.WebWeaverUserEntry = webweaverUser;

            foreach (var userMembership in webweaverUser.MemberOf)
            {
                if (userMembership.MemberOfType == 19)
                {
                    pupilEntry.OldClassName = userMembership.Name;
                    pupilEntry.OldClassLogin = userMembership.MemberOfLogin;
                }
            }
            return pupilEntry;
        }

        /// <summary>
        /// Like GetPupilData but keeps every type-19 membership as class login to name.
        /// Hashtable.Add throws ArgumentException if the same class login appears twice in
        /// MemberOf.
        /// </summary>
        static LusdPersonDelete GetTeacherData(WebweaverUser webweaverUser)
        {
            var teacherEntry = new LusdPersonDelete();
            teacherEntry.WebWeaverUserEntry = webweaverUser;

            foreach (var userMembership in webweaverUser.MemberOf)
            {
                if (userMembership.MemberOfType == 19)
                {
                    teacherEntry.OldClassesHashtable.Add(userMembership.MemberOfLogin, userMembership.Name);
                }
            }
            return teacherEntry;
        }
        #endregion

        #region normal Functions

        /// <summary>
        /// Shows the expected layout of the additional-teacher file; no field of this form changes.
        /// </summary>
        private void AddinonalMemberFormatButton_Click(object sender, EventArgs e)
        {
            var dialog = new LusdSynchronizeAdditionalMemberFileFormat();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Fills deleteTeacherList and deletePupilList with platform users whose uid matches no
        /// entry in the teacher or pupil file. Teachers are RoleNumber 0 users with a uid that are
        /// not external members, not the logged-in administrator, not excluded by
        /// MainDataTypes.CheckExcludedLogins, and whose uid contains no '@'. Pupils are RoleNumber
        /// 1 users with a uid. Users that are keys of the same-name dictionaries are spared.
        /// </summary>
        private void CheckForDeleteElements()
        {
            foreach (var webweaverUser in MainForm.WebweaverUserList)
            {
                if (!string.IsNullOrEmpty(webweaverUser.Uid) && webweaverUser.RoleNumber == 0 && webweaverUser.IsExternalMember == false
                    && webweaverUser.Login != ConfigurationClass.WebweaverConfiguration.username && !MainDataTypes.CheckExcludedLogins(webweaverUser.Login))
                {
                    var delete = false;
                    // The flag becomes true when a file teacher carries this uid, that is, when
                    // the user stays; only users for which it remains false are delete candidates.
                    // The file uid is lowercased and trimmed before the comparison.
                    foreach (var lusdTeacherEntry in LusdTeacher.LusdTeacherDictionary.Values)
                    {
                        if (lusdTeacherEntry.Uid.ToLower().Trim() == webweaverUser.UidIndex)
                        {
                            delete = true;
                            break;
                        }
                    }

                    if (!delete)
                    {
                        var deleteTeacher = GetTeacherData(webweaverUser);
                        var preserve = false;
                        foreach ( var preservedTeacher in sameNameTeacherDictionary.Keys)
                        {
                            // Compared by reference: only the very object stored as a key counts,
                            // not another WebweaverUser with the same login.
                            if ((object)preservedTeacher == (object)webweaverUser)
                            {
                                preserve = true;
                                break;
                            }
                        }
                        if (!preserve)
                        {
                            // Teachers whose uid contains '@' are kept off the delete list, even
                            // when no file entry carries their uid.
                            if (!webweaverUser.Uid.Contains("@"))
                            {
                                deleteTeacherList.Add(deleteTeacher);
                            }
                        }
                    }
                }
            }
            // Pupils have fewer filters: external members, excluded logins and uids containing '@'
            // are not checked here.
            foreach (var webweaverUser in MainForm.WebweaverUserList)
            {
                if (!string.IsNullOrEmpty(webweaverUser.Uid) && webweaverUser.RoleNumber == 1)
                {
                    var delete = false;
                    foreach (var lusdPupilEntry in LusdPupil.LusdPupilDictionary.Values)
                    {
                        // The file side is lowercased and trimmed before being compared with the
                        // platform's UidIndex, so case and outer spaces in the file make no
                        // difference.
                        if (webweaverUser.UidIndex == lusdPupilEntry.Uid.ToLower().Trim())
                        {
                            delete = true;
                            break;
                        }
                    }

                    if (!delete)
                    {
                        var deletePupil = GetPupilData(webweaverUser);
                        var preserve = false;
                        foreach (var preservedPupil in sameNamePupilDictionary.Keys)
                        {
                            if ((object) preservedPupil == (object) webweaverUser)
                            {
                                preserve = true;
                                break;
                            }
                        }
                        if (!preserve)
                        {
                            deletePupilList.Add(deletePupil);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds class changes for users present in both places. File teachers matched by uid go
        /// through CheckClassChangeTeacher, confirmed same-name teacher pairs through the set
        /// difference below, pupils matched by UidIndex through CheckClassChangePupil, and
        /// same-name pupil pairs through the inline copy of that check. Results go to
        /// deltaTeacherList and deltaPupilList.
        /// </summary>
        private void CheckForDeltaElements()
        {
            foreach (var lusdTeacherEntry in LusdTeacher.LusdTeacherDictionary.Values)
            {
                WebweaverUser matchedTeacher = null;

                var matched = false;
                // Linear search by uid over all platform teachers; the first match wins and ends
                // the search.
                foreach (var webweaverTeacher in MainForm.WebweaverTeacherDictionary.Values)
                {
                    if (!string.IsNullOrEmpty(webweaverTeacher.Uid) && webweaverTeacher.UidIndex == lusdTeacherEntry.Uid.ToLower().Trim())
                    {
                        matched = true;
                        matchedTeacher = webweaverTeacher;
                        break;
                    }
                }
                if (matched)
                {
                    CheckClassChangeTeacher(lusdTeacherEntry, matchedTeacher);
                }
            }

            // For same-name pairs only the differences are stored: the classes the teacher leaves
            // and the classes the teacher joins. Unlike CheckClassChangeTeacher, every type-19
            // membership counts here, moderated or not.
            foreach (var teacherMatchKeyPair in sameNameTeacherDictionary)
            {
                var lusdTeacher = teacherMatchKeyPair.Value;
                WebweaverUser webWeaverUser = teacherMatchKeyPair.Key;
                var deltaTeacher = new LusdTeacherDelta();
                deltaTeacher.TeacherEntry = lusdTeacher;
                List<string> classLoginList = GetClassesForTeacher(lusdTeacher.CombinedName);
                
                var newClassLoginList = new List<string>();
                foreach (var className in classLoginList)
                {
                    // Each class name becomes the class account's login, or a newly built login
                    // when no account exists yet (see GetLoginForClassName).
                    newClassLoginList.Add(GetLoginForClassName(className));
                }

                var oldClassLoginList = new List<string>();
                foreach (UserMembershipEntry entry in webWeaverUser.MemberOf)
                {
                	if( entry.MemberOfType == 19 )
                	{
                		oldClassLoginList.Add(entry.MemberOfLogin);
                	}
                }

                var firstList = new List<string>();
                // Example: old {a, b} and new {b, c} give OldClassLogins {a} and NewClassLogins
                // {c}; with equal sets both stay empty and no delta is stored.
                foreach (var entry in oldClassLoginList)
                {
                    if (!newClassLoginList.Contains(entry))
                    {
                        firstList.Add(entry);
                    }
                }

                var secondList = new List<string>();
                foreach (var entry in newClassLoginList)
                {
                    if (!oldClassLoginList.Contains(entry))
                    {
                        secondList.Add(entry);
                    }
                }

                deltaTeacher.OldClassLogins = new List<string>();
                deltaTeacher.OldClassLogins.AddRange(firstList);
                deltaTeacher.NewClassLogins = new List<string>();
                deltaTeacher.NewClassLogins.AddRange(secondList);
                if (deltaTeacher.OldClassLogins.Count > 0 || deltaTeacher.NewClassLogins.Count > 0)
                {
                    deltaTeacherList.Add(deltaTeacher);
                }
            }

            foreach (LusdPupil lusdPupilEntry in LusdPupil.LusdPupilDictionary.Values)
            {
                var lusdPupilMatchingIndex = false;
                WebweaverUser matchedPupil = null;

                // Pupils are found by dictionary key, so the file pupil's UidIndex must equal the
                // platform key exactly.
                if (MainForm.WebweaverPupilDictionary.ContainsKey(lusdPupilEntry.UidIndex))
                {
                    lusdPupilMatchingIndex = true;
                    matchedPupil = MainForm.WebweaverPupilDictionary[lusdPupilEntry.UidIndex];
                }

                if (lusdPupilMatchingIndex)
                {
                    CheckClassChangePupil(lusdPupilEntry, matchedPupil);
                }
            }

            // Same check as CheckClassChangePupil, but the delta is marked IsMatchingPupil so the
            // delta dialog can tell it apart.
            foreach (var pupilMatchKeyPair in sameNamePupilDictionary)
            {
                var lusdPupil = pupilMatchKeyPair.Value;
                WebweaverUser webWeaverUser = pupilMatchKeyPair.Key;
                var classChanged = true;
                var className = CreateWebweaverUserName(lusdPupil.LusdClass.ClassName, "-", false);
                var oldClassLogin = string.Empty;
                foreach (UserMembershipEntry entry in webWeaverUser.MemberOf)
                {
                    if (entry.MemberOfType == 19)
                    {
                        // Compares the class login's part before '@' with the normalised file
                        // class name, ignoring case. A membership login without '@' makes IndexOf
                        // return -1 and Substring throw ArgumentOutOfRangeException.
                        if (entry.MemberOfLogin.Substring(0, entry.MemberOfLogin.IndexOf("@")).ToLower() == className.ToLower())
                        {
                            classChanged = false;
                        }
                        oldClassLogin = entry.MemberOfLogin;
                    }
                }
                if (classChanged == true)
                {
                    var pupilDelta = new LusdPupilDelta();
                    pupilDelta.PupilEntry = lusdPupil;
                    pupilDelta.NewClassLogin = className;
                    pupilDelta.OldClassLogin = oldClassLogin;
                    pupilDelta.IsMatchingPupil = true;
                    deltaPupilList.Add(pupilDelta);
                }
            }
        }

        /// <summary>
        /// Adds a delta when none of the pupil's type-19 memberships has a login whose part before
        /// '@' equals the pupil's file class name, normalised with '-' for spaces, ignoring case.
        /// NewClassLogin holds that normalised name, not a full login; OldClassLogin holds the last
        /// type-19 membership login, or an empty string when there is none. Example: membership
        /// "7b@dom" and a file class normalising to "7b" give no delta; one normalising to "8a"
        /// gives old "7b@dom", new "8a".
        /// </summary>
        private void CheckClassChangePupil(LusdPupil singleLusdPupil, WebweaverUser singleWebweaverUser)
        {
            var classChanged = true;
            var className = CreateWebweaverUserName(singleLusdPupil.LusdClass.ClassName, "-", false);
            var oldClassLogin = string.Empty;
            foreach (UserMembershipEntry entry in singleWebweaverUser.MemberOf)
            {
                if (entry.MemberOfType == 19)
                {
                    if (entry.MemberOfLogin.Substring(0, entry.MemberOfLogin.IndexOf("@")).ToLower() == className.ToLower())
                    {
                        classChanged = false;
                    }
                    oldClassLogin = entry.MemberOfLogin;
                }
            }
            if (classChanged == true)
            {
                var pupilDelta = new LusdPupilDelta();
                pupilDelta.PupilEntry = singleLusdPupil;
                pupilDelta.NewClassLogin = className;
                pupilDelta.OldClassLogin = oldClassLogin;
                deltaPupilList.Add(pupilDelta);
            }
        }

        /// <summary>
        /// Compares the classes a teacher leads in the file with the classes the teacher moderates
        /// on the platform. New side: logins of the file classes whose class teacher has this
        /// combined name. Old side: type-19 memberships whose class account names this teacher as
        /// Moderator, without duplicates. When the two differ as sets, a delta holding both
        /// complete lists is added.
        /// </summary>
        private void CheckClassChangeTeacher(LusdTeacher singleLusdTeacher, WebweaverUser singleUser)
        {
            var deltaTeacher = new LusdTeacherDelta();
            deltaTeacher.TeacherEntry = singleLusdTeacher;
            List<string> classLoginList = GetClassesForTeacher(singleLusdTeacher.CombinedName);
            var newClassLoginList = new List<string>();
            foreach (var className in classLoginList)
            {
                newClassLoginList.Add(GetLoginForClassName(className));
            }
            
            var oldClassLoginList = new List<string>();
            foreach (UserMembershipEntry entry in singleUser.MemberOf)
            {
                if (entry.MemberOfType == 19)
                {
                    // Indexer lookup: a membership login missing from webweaverClassesDictionary
                    // throws KeyNotFoundException, which is why CheckForMappings fills that
                    // dictionary before CheckForDeltaElements runs.
                    WebweaverUser classUser = webweaverClassesDictionary[entry.MemberOfLogin];
                    if (singleUser.Login == classUser.Moderator)
                    {
                        if (!oldClassLoginList.Contains(entry.MemberOfLogin))
                            oldClassLoginList.Add(entry.MemberOfLogin);
                    }
                }
            }

            var firstList = new List<string>();
            foreach (var entry in oldClassLoginList)
            {
                if (!newClassLoginList.Contains(entry))
                {
                    firstList.Add(entry);
                }
            }

            var secondList = new List<string>();
            foreach (var entry in newClassLoginList)
            {
                if (!oldClassLoginList.Contains(entry))
                {
                    secondList.Add(entry);
                }
            }

            // Unlike the same-name branch in CheckForDeltaElements, the complete lists are stored;
            // HandleDeltaForTeachers later skips classes that appear in both.
            deltaTeacher.OldClassLogins = new List<string>();
            deltaTeacher.OldClassLogins.AddRange(oldClassLoginList);
            deltaTeacher.NewClassLogins = new List<string>();
            deltaTeacher.NewClassLogins.AddRange(newClassLoginList);

            var changed = false;
            // Set comparison: different counts, or an old login missing from the new list, mean a
            // change. Example: old {a} and new {a, b} differ in count, giving a delta with Old {a}
            // and New {a, b}; old {a, b} and new {b, a} give none.
            if (deltaTeacher.OldClassLogins.Count != deltaTeacher.NewClassLogins.Count)
            {
                changed = true;
            }
            if (!changed)
            {
                foreach (string oldClass in deltaTeacher.OldClassLogins)
                {
                    var existInNewClassList = false;
                    foreach (string newClass in deltaTeacher.NewClassLogins)
                    {
                        if (newClass == oldClass)
                        {
                            existInNewClassList = true;
                            break;
                        }
                    }
                    if (!existInNewClassList)
                    {
                        changed = true;
                        break;
                    }
                }
            }
            if (changed)
            {
                deltaTeacherList.Add(deltaTeacher);
            }
        }

        /// <summary>
        /// Makes sure every class account that pupils are mapped to has a mapping entry of Type 1,
        /// SubType 1, and creates the missing ones through CreateNewMappingsForRole. It also fills
        /// webweaverClassesDictionary with all class accounts, which CheckClassChangeTeacher needs.
        /// InformationBackgroundWorkerDoWork runs it twice.
        /// </summary>
        private void CheckForMappings()
        {
            //NotFullyAddedClasses
            List<MappingEntry> nfaClasses = new List<MappingEntry>();            
            List<WebweaverUser> deleteWebweaverClassList = new List<WebweaverUser>();
            var classForMappingDictionary = new Dictionary<string, MappingEntry>();
            // Reloads the mapping list so the checks below see the platform's current mappings.
            WebweaverUser.GetMappingList();

            foreach (var webweaverUser in MainForm.WebweaverUserList)
            {
                // AdminDataTypes.RoleNumber["Klasse"] gives the role number this check treats as a
                // class account; a login already present is not added twice.
                if (webweaverUser.RoleNumber == AdminDataTypes.RoleNumber["Klasse"])
                {
                    if (!webweaverClassesDictionary.Keys.Contains(webweaverUser.Login))
                        webweaverClassesDictionary.Add(webweaverUser.Login, webweaverUser);
                }
            }

            // Copy of the class dictionary from which every class that some pupil is mapped to (a
            // pupil's MappingA, lowercased and trimmed, equals the class UidIndex) is removed. The
            // classes left in the copy have no mapped pupil.
            var webweaverClassDictionary = new Dictionary<string, WebweaverUser>();
            foreach (KeyValuePair<string, WebweaverUser> items in webweaverClassesDictionary)
            {
                webweaverClassDictionary.Add(items.Key, items.Value);
            }
            foreach (var webweaverUser in MainForm.WebweaverUserList)
            {
                if (!string.IsNullOrEmpty(webweaverUser.Uid) && webweaverUser.RoleNumber == 1)
                {                    
                    foreach (KeyValuePair<string, WebweaverUser> items in webweaverClassDictionary)
                    {
                        if (items.Value.UidIndex == webweaverUser.MappingA.ToLower().Trim())
                        {
                            // Removing during the foreach works only because break leaves the loop
                            // at once; continuing the enumeration after Remove would throw
                            // InvalidOperationException.
                            webweaverClassDictionary.Remove(items.Key);
                            break;
                        }
                    }
                }
            }

            foreach (var classPair in webweaverClassesDictionary)
            {
                var classLogin = classPair.Key;
                var webweaverClass = classPair.Value;
                                
                var classForMappingFound = false;
                foreach (var mappingEntry in WebweaverUser.MappingList.Values)
                {
                    var className = mappingEntry.Name.ToLower().Trim();                    
                    // A mapping belongs to a class when its lowercased, trimmed name equals the
                    // class's full name, or when its name normalised without spaces equals the
                    // part of the class login before '@'.
                    if (className == webweaverClass.FullName.ToLower().Trim() || StringHandler.NormaliseString(className, string.Empty) == webweaverClass.Login.Substring(0, webweaverClass.Login.IndexOf("@")))
                    {
                        //wenn zugehöriges Mapping von der Admin vor die Klasse gesetzt wird wird Klasse als bereits gemappt erkannt
                        if (mappingEntry.Type == 1 && 
                            mappingEntry.SubType == 1 && !webweaverClassDictionary.ContainsKey(classLogin))                        
                        {
                            // Counts as found only for Type 1, SubType 1 mappings of classes that
                            // still have a mapped pupil; the first such mapping recorded under the
                            // class uid ends the search.
                            classForMappingFound = true;

                            if (!classForMappingDictionary.ContainsKey(webweaverClass.UidIndex))
                            {
                                classForMappingDictionary.Add(webweaverClass.UidIndex, mappingEntry);
                                break;
                            }
                        }
                    }
                }
                // A class with mapped pupils but no matching mapping goes on
                // deleteWebweaverClassList, which is passed to CreateNewMappingsForRole below.
                // Classes without mapped pupils are left alone.
                if (classForMappingFound == false)
                {
                    if (!webweaverClassDictionary.ContainsKey(classLogin))
                        deleteWebweaverClassList.Add(webweaverClass);
                }
            }

            foreach (var mappingEntry in WebweaverUser.MappingList.Values)
            {
                if (classForMappingDictionary.ContainsValue(mappingEntry) == false && mappingEntry.SubType != 2)
                {
                    if (!nfaClasses.Contains(mappingEntry))
                        nfaClasses.Add(mappingEntry);
                }
            }
            if (deleteWebweaverClassList.Count > 0)
            {
                // CreateNewMappingsForRole drops every class whose Uid already has a role-1
                // mapping according to GetMappingIdForClassRole and adds mappings for the rest by
                // name.
                CreateNewMappingsForRole(deleteWebweaverClassList, 1);
            }
        }

        /// <summary>
        /// Sorts file teachers, pupils and classes into three kinds: matched by uid (handled later
        /// as deltas), similar by name (candidate pairs for ShowMatchingPersonsDialog) or new
        /// (newTeacherList, newPupilList, newClassList). Existing classes are fixed up directly:
        /// missing mappings are created, and a class found only by full name gets its uid replaced
        /// on the platform.
        /// </summary>
        private void CheckForNewElements()
        {
            var index = 0;

            // Platform uid index to file teacher, for every file teacher whose uid is on the
            // platform; both later loops use it to skip matched entries on either side. Add needs
            // each platform uid to be matched by a single file teacher; a second one throws
            // ArgumentException.
            var lusdTeacherMatchingDictionary = new Dictionary<string, LusdTeacher>();
            foreach (var lusdTeacher in LusdTeacher.LusdTeacherDictionary.Values)
            {
                foreach (var webweaverTeacher in MainForm.WebweaverTeacherDictionary.Values)
                {
                    if (!string.IsNullOrEmpty(webweaverTeacher.Uid) && webweaverTeacher.UidIndex == lusdTeacher.Uid.ToLower().Trim())
                    {
                        lusdTeacherMatchingDictionary.Add(webweaverTeacher.UidIndex, lusdTeacher);
                        break;
                    }
                }
            }

            foreach (var lusdTeacher in LusdTeacher.LusdTeacherDictionary.Values)
            {
                // The file uid, lowercased and trimmed, is looked up as key, the same form
                // UidIndex has on the platform side.
                if (!lusdTeacherMatchingDictionary.ContainsKey(lusdTeacher.Uid.ToLower().Trim()))
                {
                    var objectExists = false;

                    string lusdLastName = lusdTeacher.LastName.Trim().ToLower();
                    string lusdFirstName = lusdTeacher.FirstName.Trim().ToLower();

                    // Four forms of each name for the comparison: lowercased and trimmed, and
                    // normalised with '-' or with nothing for spaces, the way
                    // CreateWebweaverUserName builds login parts.
                    var lusdLastNameWithReplacedSpaces = CreateWebweaverUserName(lusdTeacher.LastName, "-", false);
                    var lusdFirstNameWithReplacedSpaces = CreateWebweaverUserName(lusdTeacher.FirstName, "-", false);
                    
                    var lusdLastNameWithoutSpaces = CreateWebweaverUserName(lusdTeacher.LastName, string.Empty, false);
                    var lusdFirstNameWithoutSpaces = CreateWebweaverUserName(lusdTeacher.FirstName, string.Empty, false);

                    foreach (WebweaverUser teacherEntry in MainForm.WebweaverTeacherDictionary.Values)
                    {
                        // Platform teachers without a uid are left out of the name comparison.
                        if (string.IsNullOrEmpty(teacherEntry.Uid))
                            continue;

                        var webweaverFullName = teacherEntry.FullName.ToLower().Trim();
                        var webweaverLogin = teacherEntry.Login.Substring(0, teacherEntry.Login.IndexOf("@"));
                        var webweaverUid = teacherEntry.Uid;

                        // Platform teachers already matched by uid to another file teacher are not
                        // offered as candidates.
                        if (!lusdTeacherMatchingDictionary.ContainsKey(teacherEntry.UidIndex))
                        {
                            // A platform teacher is a candidate when its uid, its full name or its
                            // login part before '@' contains both names in one of these forms. The
                            // uid is searched as stored, without lowercasing. Every candidate is
                            // recorded, not only the first, and an empty name part makes its
                            // Contains test true for every user.
                            if ((webweaverUid.Contains(lusdLastName) && webweaverUid.Contains(lusdFirstName)) ||
                                (webweaverFullName.Contains(lusdLastName) && webweaverFullName.Contains(lusdFirstName)) ||
                                (webweaverLogin.Contains(lusdLastNameWithReplacedSpaces) && webweaverLogin.Contains(lusdFirstNameWithReplacedSpaces)) ||
                                (webweaverLogin.Contains(lusdLastNameWithoutSpaces) && webweaverLogin.Contains(lusdFirstNameWithoutSpaces)))
                            {
                                objectExists = true;
                                // Both dictionaries get the same index, which is what pairs them
                                // for ShowMatchingPersonsDialog.
                                matchingWebweaverTeacher.Add(index, teacherEntry);
                                matchingLusdTeacher.Add(index, lusdTeacher);
                                index++;
                            }
                        }
                    }
                    // No uid match and no similar platform teacher: the entry is created as a new
                    // teacher.
                    if (!objectExists)
                    {
                        newTeacherList.Add(lusdTeacher);
                    }
                }
            }

            // The index restarts at 0 because pupil pairs live in their own dictionaries.
            index = 0;
            var pupilMatchingDictionary = new Dictionary<string, LusdPupil>();
            foreach (var lusdPupil in LusdPupil.LusdPupilDictionary.Values)
            {
                foreach (var webweaverPupil in MainForm.WebweaverPupilDictionary.Values)
                {
                    // Unlike the teacher loop, only platform users with RoleNumber 1 are matched
                    // here.
                    if (!string.IsNullOrEmpty(webweaverPupil.Uid) && webweaverPupil.RoleNumber == 1 && webweaverPupil.UidIndex == lusdPupil.Uid.ToLower().Trim())
                    {
                        pupilMatchingDictionary.Add(webweaverPupil.UidIndex, lusdPupil);
                        break;
                    }
                }
            }

            foreach (var lusdPupil in LusdPupil.LusdPupilDictionary.Values)
            {
                // Looked up with the file pupil's UidIndex, while the dictionary was filled with
                // the platform's UidIndex.
                if (!pupilMatchingDictionary.ContainsKey(lusdPupil.UidIndex))
                {
                    var objectExists = false;

                    string lusdLastName = lusdPupil.LastName.Trim().ToLower();
                    string lusdFirstName = lusdPupil.FirstName.Trim().ToLower();

                    var lusdLastNameWithReplacedSpaces = CreateWebweaverUserName(lusdPupil.LastName, "-", false);
                    var lusdFirstNameWithReplacedSpaces = CreateWebweaverUserName(lusdPupil.FirstName, "-", false);
                    
                    var lusdLastNameWithoutSpaces = CreateWebweaverUserName(lusdPupil.LastName, string.Empty, false);
                    var lusdFirstNameWithoutSpaces = CreateWebweaverUserName(lusdPupil.FirstName, string.Empty, false);

                    foreach (WebweaverUser pupilEntry in MainForm.WebweaverPupilDictionary.Values)
                    {
                        if (!string.IsNullOrEmpty(pupilEntry.Uid) && !pupilMatchingDictionary.ContainsKey(pupilEntry.UidIndex))
                        {
                            // For pupils the full login, domain included, is searched, whereas
                            // teachers are compared on the part before '@' only.
                            var webweaverLogin = pupilEntry.Login;
                            var webweaverFullName = pupilEntry.FullName.ToLower().Trim();
                            var webweaverUid = pupilEntry.Uid;

                            if ((webweaverUid.Contains(lusdLastName) && webweaverUid.Contains(lusdFirstName)) || 
                            (webweaverFullName.Contains(lusdLastName) && webweaverFullName.Contains(lusdFirstName)) || 
                            (webweaverLogin.Contains(lusdLastNameWithReplacedSpaces) && webweaverLogin.Contains(lusdFirstNameWithReplacedSpaces))
                            || (webweaverLogin.Contains(lusdLastNameWithoutSpaces) && webweaverLogin.Contains(lusdFirstNameWithoutSpaces)))
                            {
                                objectExists = true;
                                matchingWebweaverPupil.Add(index, pupilEntry);
                                matchingLusdPupil.Add(index, lusdPupil);
                                index++;
                            }
                        }
                    }
                    if (!objectExists)
                    {
                        newPupilList.Add(lusdPupil);
                    }
                }
            }

            // Adds class accounts from MainForm.WebweaverClassDictionary that CheckForMappings did
            // not collect, so CheckClassChangeTeacher finds them later.
            foreach (var entry in MainForm.WebweaverClassDictionary.Values)
            {
                if (!webweaverClassesDictionary.ContainsKey(entry.Login))
                {
                    webweaverClassesDictionary.Add(entry.Login, entry);
                }
            }

            foreach (var lusdClass in LusdClasses.ClassesDictionary.Values)
            {
                var classExists = false;
                
                foreach (var webweaverUser in MainForm.WebweaverClassDictionary.Values)
                {
                    // A class with this ClassId as uid exists; only its role-1 mapping is ensured,
                    // and CreateNewMappingsForRole adds it only if it is missing.
                    if (!string.IsNullOrEmpty(webweaverUser.Uid) && webweaverUser.UidIndex == lusdClass.ClassId.ToLower().Trim())
                    {
                        classExists = true;
                        var newClassesList = new List<LusdClasses>();
                        newClassesList.Add(lusdClass);
                        CreateNewMappingsForRole(newClassesList, 1);
                        break;
                    }
                }

                if (!classExists)
                {
                    foreach (var webweaverUser in MainForm.WebweaverClassDictionary.Values)
                    {
                        // Fallback by full name, ignoring case and outer spaces: the platform
                        // class takes the generated uid, so the next run finds it by uid. The
                        // local Uid changes only when the request returned an id, but the class
                        // counts as existing either way.
                        if (!string.IsNullOrEmpty(webweaverUser.Uid) && webweaverUser.FullName.ToLower().Trim() == lusdClass.ClassName.ToLower().Trim())
                        {
                            var classId = ChangeUidForClass(webweaverUser);
                            if (!string.IsNullOrEmpty(classId))
                                webweaverUser.Uid = classId;
                            classExists = true;
                            var newClassesList = new List<LusdClasses>();
                            newClassesList.Add(lusdClass);
                            CreateNewMappingsForRole(newClassesList, 1);
                            break;
                        }
                    }
                    if (!classExists)
                    {
                        // No platform class by uid or by name: InsertNewElements will create it.
                        newClassList.Add(lusdClass);
                    }
                }
            }            
        }

        /// <summary>
        /// After a sync, checks the class accounts whose uid equals LusdClasses.GenerateID of their
        /// full name or the part of their login before '@'. Classes without members become delete
        /// candidates, classes without a type-1 member lose their Type 1, SubType 1 mapping, and
        /// classes whose moderator is not among their members are offered as well. Accounts are
        /// deleted only when the user ticks them in SelectSeveralGroupsOrClasses.
        /// </summary>
        private void DeleteEmptyClassAndMapping()
        {
            //Delete
            var webweaverDeleteClassList = new List<WebweaverUser>();
            var webweaverClassWithoutStudentsList = new List<WebweaverUser>();
            var webweaverClassAndGroupWithoutModerator = new List<WebweaverUser>();

            foreach (var classEntry in MainForm.WebweaverClassDictionary.Values)
            {
                if (classEntry.UidIndex == LusdClasses.GenerateID(classEntry.FullName) || classEntry.UidIndex == classEntry.Login.Substring(0, classEntry.Login.IndexOf('@')))
                {
                    // Costs one member-list request per class. GetClassMemberList returns null
                    // when the request fails (after its message); the cleanup then ends there.
                    var membershipList = GetClassMemberList(0, classEntry.Login);
                    if (membershipList == null) return;
                    // A class with no members at all counts both as empty and as without pupils,
                    // so its mapping is removed as well.
                    if (membershipList.Count == 0)
                    {
                        webweaverDeleteClassList.Add(classEntry);
                        webweaverClassWithoutStudentsList.Add(classEntry);
                    }
                    else
                    {
                        var moderatorFound = false;
                        var studentFound = false;
                        foreach (var userHashTable in membershipList)
                        {
                            // The moderator is found by comparing each member's login with the
                            // class account's Moderator value.
                            if (((string)userHashTable["login"]) == classEntry.Moderator)
                            {
                                moderatorFound = true;
                            }
                            // Type "1" is the type ImportNewPupils gives pupils; a class without
                            // such a member loses its mapping below.
                            if (userHashTable["type"].ToString() == "1")
                            {
                                studentFound = true;
                            }
                        }

                        if (!studentFound) webweaverClassWithoutStudentsList.Add(classEntry);
                        if (!moderatorFound) webweaverClassAndGroupWithoutModerator.Add(classEntry);
                    }
                }
            }

            var deleteMappingList = new List<MappingEntry>();

            // Nothing is requested when no class qualifies; otherwise the mapping list is reloaded
            // first so the names compared below are current.
            if (webweaverDeleteClassList.Count > 0 || webweaverClassWithoutStudentsList.Count > 0 || webweaverClassAndGroupWithoutModerator.Count > 0)
            {
                WebweaverUser.GetMappingList();
                
                foreach (var mappingClass in webweaverClassWithoutStudentsList)
                {
                    foreach (var mappingEntry in WebweaverUser.MappingList.Values)
                    {
                        if (mappingEntry.Name.ToLower().Trim() == mappingClass.FullName.ToLower().Trim() && mappingEntry.Type == 1 && mappingEntry.SubType == 1)
                        {
                            deleteMappingList.Add(mappingEntry);
                            break;
                        }
                    }
                }
                // DeleteMappingsForRoleRequired returns false without a request for an empty list;
                // its result is not used here.
                DeleteMappingsForRoleRequired(deleteMappingList, 1);

                if (webweaverDeleteClassList.Count > 0)
                {
                   var classAndGroupSelectionForm = new SelectSeveralGroupsOrClasses(webweaverDeleteClassList);
                   classAndGroupSelectionForm.SetSelectSeveralGroupsAndClassesTitel(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectedClasses.Titel"));
                   classAndGroupSelectionForm.SetSelectSeveralGroupsAndClassesLabel(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectedEmptyClasses.Text"));

                   // DeleteGroupsAndClasses holds the entries the user ticked; Cancel or an empty
                   // selection deletes nothing.
                   if (classAndGroupSelectionForm.ShowDialog() == DialogResult.OK && classAndGroupSelectionForm.DeleteGroupsAndClasses.Count > 0)
                    {
                        var finalDeleteClassList = new List<WebweaverUser>();
                        foreach (var linkedValue in classAndGroupSelectionForm.DeleteGroupsAndClasses)
                        {                            
                            // The name is the text before the last '(' minus one character.
                            // Example: "7b (x)" gives "7b".
                            var linkedName = linkedValue.Substring(0, linkedValue.LastIndexOf('(') - 1);
                            var webweaverClassUid = LusdClasses.GenerateID(linkedName);
                            // When a candidate's Name equals the parsed name, its stored uid index
                            // replaces the generated one for the lookup below.
                            foreach (var webweaverClassEntry in webweaverDeleteClassList)
                            {
                                if (webweaverClassEntry.Name == linkedName)
                                {
                                    webweaverClassUid = webweaverClassEntry.UidIndex;
                                }
                            }
                           
                            if (MainForm.WebweaverClassDictionary.ContainsKey(webweaverClassUid))
                            {
                                finalDeleteClassList.Add(MainForm.WebweaverClassDictionary[webweaverClassUid.ToLower().Trim()]);
                            }
                        }                     
                        // DeleteMembers sends all chosen classes in one request and returns false
                        // after its own error message.
                        var whatHappened = DeleteMembers(finalDeleteClassList);
                        if (whatHappened)
                        {
                            MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectedClassesDeleted.Text"));
                        }  
                    }
                }
                if (webweaverClassAndGroupWithoutModerator.Count > 0)
                {
                    var classAndGroupSelectionForm = new SelectSeveralGroupsOrClasses(webweaverClassAndGroupWithoutModerator);
                    classAndGroupSelectionForm.SetSelectSeveralGroupsAndClassesTitel(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectedClasses.Titel"));
                    classAndGroupSelectionForm.SetSelectSeveralGroupsAndClassesLabel(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectedWithoutModeratorClasses.Text"));

                    if (classAndGroupSelectionForm.ShowDialog() == DialogResult.OK && classAndGroupSelectionForm.DeleteGroupsAndClasses.Count > 0)
                    {
                        var finalDeleteClassList = new List<WebweaverUser>();
                        foreach (var linkedValue in classAndGroupSelectionForm.DeleteGroupsAndClasses)
                        {
                            // Here the name ends before the first '(' rather than the last, and
                            // only the generated id is used, so a name that itself contains '(' is
                            // cut shorter than in the first dialog.
                            var linkedName = linkedValue.Substring(0, linkedValue.IndexOf('(') - 1);
                            var webweaverClassUid = LusdClasses.GenerateID(linkedName);
                            if (MainForm.WebweaverClassDictionary.ContainsKey(webweaverClassUid.ToLower().Trim()))
                            {
                                finalDeleteClassList.Add(MainForm.WebweaverClassDictionary[webweaverClassUid.ToLower().Trim()]);
                            }
                        }

                        var whatHappened = DeleteMembers(finalDeleteClassList);
                        if (whatHappened)
                        {
                            MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SelectedClassesDeleted.Text"));
                        } 
                    }
                }
            }
        }

        /// <summary>
        /// Hides the form with Cancel. Requests start only from OKButtonClick, so cancelling before
        /// OK sends nothing.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// Rebuilds the static uid index from MainForm.WebweaverUserList. Users with a null Uid are
        /// left out, and of several users with the same uid index the first in list order is kept.
        /// It must run before CreateWebweaverUserName with bNew true and before the request methods
        /// that write into this dictionary.
        /// </summary>
        private void GetLocalWebweaverUserList()
        {
            localWebweaverUserList = new Dictionary<string, WebweaverUser>();
            foreach (var webweaverUser in MainForm.WebweaverUserList)
            {
                if (webweaverUser.Uid != null && !localWebweaverUserList.ContainsKey(webweaverUser.UidIndex))
                {
                    localWebweaverUserList.Add(webweaverUser.UidIndex, webweaverUser);
                }
            }
        }

        private void InformationBackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Ending the progress form ends its ShowDialog in OKButtonClick, which then continues
            // with the results. The result is set first: Mono leaves the owner disabled after a
            // modal form that is only hidden.
            synchronizeInformationProgress.DialogResult = DialogResult.OK;
            synchronizeInformationProgress.Hide();

            // Cursor and status are reset here too; OKButtonClick sets them again after its
            // ShowDialog returns.
            PluginClass.GetAdminForm().Cursor = Cursors.Default;
            PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
            Application.DoEvents();
        }

        /// <summary>
        /// Runs on the worker thread: reloads the platform member list and, only if that succeeds,
        /// builds the uid index and runs the checks. The order matters: CheckForMappings fills
        /// webweaverClassesDictionary before CheckForDeltaElements reads it, and
        /// CheckForNewElements fills the candidate and new lists that OKButtonClick shows next. If
        /// the reload fails, every list stays empty and OKButtonClick finds nothing to show.
        /// </summary>
        private void InformationBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var form  = PluginClass.GetAdminForm();
            var success = form.GetMemberList(0, true);
            if (success)
            {
                GetLocalWebweaverUserList();
                CheckForMappings();
                CheckForNewElements();                          
                CheckForDeltaElements();
                CheckForDeleteElements();
                // Second pass after CheckForNewElements may have created mappings and changed
                // class uids, so classes fixed up there are judged against the new state.
                CheckForMappings();
            }
        }

        /// <summary>
        /// Validates the chosen paths, then runs the whole synchronisation: reading the files,
        /// comparing in InformationBackgroundWorker, the matching, new-entries, delta and delete
        /// dialogs, StartSync in SyncBackgroundWorker, the password file, the additional-teacher
        /// file and the empty-class cleanup. A cancelled dialog sets DialogResult to Abort and
        /// leaves before StartSync runs.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e)
        {
            normalMemberListsExists = true;
            // Teacher and pupil files belong together: if only one path is filled, the flag stays
            // true and the File.Exists check on the empty path fails with a message.
            if (string.IsNullOrEmpty(TeacherFilePathTextBox.Text) && string.IsNullOrEmpty(PupilsFilePathTextBox.Text))
            {
                normalMemberListsExists = false;
            }

            if (!string.IsNullOrEmpty(AdditionalMemberFilePathTextBox.Text))
            {
                additionalMemberListExists = true;
            }

            if (normalMemberListsExists)
            {
                // Paths are compared as typed, so the same file reached through two different
                // spellings passes this check.
                if (TeacherFilePathTextBox.Text == PupilsFilePathTextBox.Text)
                {
                    MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SameFileSelected.Text"),
                                    WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SameFileSelected.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // OKButton carries no DialogResult (under Mono a button's result closes the
                    // form before Click runs): None keeps the form open so the input can be corrected.
                    DialogResult = DialogResult.None;
                    return;
                }

                if (!File.Exists(TeacherFilePathTextBox.Text))
                {
                    MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.IncorrectFileNameForTeacherFile.Text"),
                                    WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.IncorrectFileNameForTeacherFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.None;
                    return;
                }

                if (!File.Exists(PupilsFilePathTextBox.Text))
                {
                    MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.IncorrectFileNameForPupilFile.Text"),
                                    WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.IncorrectFileNameForPupilFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // The additional file is checked on its own, also when no main files are given.
            if (additionalMemberListExists && !File.Exists(AdditionalMemberFilePathTextBox.Text))
            {
                MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelection.IncorrectFileNameForAdditionalTeacherFile.Text"),
                                WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.IncorrectFileNameForTeacherFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            // Set before the work starts; the branches below change it to None or Abort when they
            // stop early.
            DialogResult = DialogResult.OK;

            if (normalMemberListsExists == true)
            {
                Hide();
                PluginClass.GetAdminForm().BringToFront();
                PluginClass.GetAdminForm().Refresh();

                PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.InformationsAreSelected.Text");
                PluginClass.GetAdminForm().Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                // The static flag is cleared before the main teacher file is read;
                // AddAdditionalMember sets it again before reading the additional file.
                LusdTeacher.AddionalMember = false;
                // The readers fill the static LusdTeacher and LusdPupil dictionaries; the pupil
                // file is read only when the teacher file was read successfully.
                var lTeacher = LusdTeacher.ReadTeacherItemsFromFile(TeacherFilePathTextBox.Text, FirstLineInTeacherFileIsHeadlineCheckBox.Checked);
                if (lTeacher == true)
                {
                    var lPupil = LusdPupil.ReadPupilItemsFromFile(PupilsFilePathTextBox.Text, FirstLineInPupilFileIsHeadlineCheckBox.Checked);
                    if (lPupil == true)
                    {
                        // CreateActualClassList needs both dictionaries, since it links each
                        // pupil's class teacher with the teacher file.
                        var classListReadingSuccess = CreateActualClassList();
                        if (classListReadingSuccess)
                        {
                            // The logged-in administrator's own account: if the teacher file holds
                            // its uid, the run stops with a message. WebweaverUserDictionary is
                            // indexed directly, so the configured username must be a key there.
                            var webWeaverUser = MainForm.WebweaverUserDictionary[ConfigurationClass.WebweaverConfiguration.username];
                            if (webWeaverUser.Uid != null && LusdTeacher.LusdTeacherDictionary.ContainsKey(webWeaverUser.Uid))
                            {
                                MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelection.SyncNotPosible.Text"),
                                    WebweaverResources.GetString("Admin.LusdSynchronizeSelection.SyncNotPosible.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                DialogResult = DialogResult.None;
                                return;
                            }

                            // The handler is attached on every pass through this branch. The
                            // worker is started before the modal form is shown, so the form can
                            // end as soon as the worker finishes.
                            InformationBackgroundWorker.RunWorkerCompleted += InformationBackgroundWorkerCompleted;
                            InformationBackgroundWorker.RunWorkerAsync();
                            
                            PluginClass.GetAdminForm().Cursor = Cursors.WaitCursor;
                            // ShowDialog blocks until InformationBackgroundWorkerCompleted hides
                            // the form, so the lists read below are complete (on every system).
                            synchronizeInformationProgress.ShowDialog();

                            PluginClass.GetAdminForm().Cursor = Cursors.Default;
                            PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");

                            // The dialog gets the candidate dictionaries by ref. It is created
                            // even when there are no candidates, but shown only if some exist.
                            var showDialog = new ShowMatchingPersonsDialog(ref matchingWebweaverTeacher, ref matchingLusdTeacher, ref matchingWebweaverPupil, ref matchingLusdPupil);

                            if (matchingWebweaverTeacher.Count > 0 || matchingWebweaverPupil.Count > 0)
                            {
                                var dialogResult = DialogResult.None;
                                // The dialog is shown again for as long as it sets bShowDialog,
                                // and any result other than OK leaves at once. If bShowDialog is
                                // false before the first showing, dialogResult stays None and the
                                // else branch below aborts.
                                while (showDialog.bShowDialog == true)
                                {
                                    dialogResult = showDialog.ShowDialog();
                                    if (dialogResult != DialogResult.OK)
                                    {
                                        dialogResult = DialogResult.Abort;
                                        return;
                                    }
                                }
                                
                                if (dialogResult == DialogResult.OK)
                                {
                                    // The confirmed pairs come from the dialog. Each teacher pair
                                    // is checked for class changes straight away, which adds to
                                    // deltaTeacherList.
                                    sameNameTeacherDictionary = showDialog.teacherMatchingDictionary;
                                    foreach (var teacherMatchKeyPair in sameNameTeacherDictionary)
                                    {
                                        CheckClassChangeTeacher(teacherMatchKeyPair.Value, teacherMatchKeyPair.Key);
                                    }

                                    // Candidates the user declared as different people are created
                                    // as new teachers.
                                    for (var i = 0; i < showDialog.newTeacherList.Count; i++)
                                    {
                                        newTeacherList.Add(showDialog.newTeacherList[i]);
                                    }
                                    foreach (WebweaverUser teacher in showDialog.removeFromDeleteTeacherList)
                                    {
                                        var deleteTeacher = GetTeacherData(teacher);
                                        // Remove followed by break: the list must not be changed
                                        // while its foreach continues. Only the first entry with
                                        // the same uid index is removed.
                                        foreach (var notDeleteTeacher in deleteTeacherList)
                                        {
                                            if (notDeleteTeacher.WebWeaverUserEntry.UidIndex == deleteTeacher.WebWeaverUserEntry.UidIndex)
                                            {
                                                deleteTeacherList.Remove(notDeleteTeacher);
                                                break;
                                            }
                                        }
                                    }

                                    sameNamePupilDictionary = showDialog.pupilMatchingDictionary;
                                    foreach (var pupilMatchKeyPair in sameNamePupilDictionary)
                                    {
                                        CheckClassChangePupil(pupilMatchKeyPair.Value, pupilMatchKeyPair.Key);
                                    }

                                    // New pupils from the dialog are reduced to one per Uid, the
                                    // first kept, because one file pupil can appear in several
                                    // candidate pairs.
                                    var pupilMatchingDictionary = new Dictionary<string, LusdPupil>();
                                    foreach (var singlePupil in showDialog.newPupilList)
                                    {
                                        if (!pupilMatchingDictionary.ContainsKey(singlePupil.Uid))
                                            pupilMatchingDictionary.Add(singlePupil.Uid, singlePupil);
                                    }

                                    foreach (var singlePupil in pupilMatchingDictionary.Values)
                                    {
                                        newPupilList.Add(singlePupil);
                                    }

                                    // Pupils the dialog lists are taken off the delete list, again
                                    // with break directly after Remove.
                                    foreach (WebweaverUser ignorePupil in showDialog.removeFromDeletePupilList)
                                    {
                                        foreach (var deletePupil in deletePupilList)
                                        {
                                            if (deletePupil.WebWeaverUserEntry.UidIndex == ignorePupil.UidIndex)
                                            {
                                                deletePupilList.Remove(deletePupil);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    DialogResult = DialogResult.Abort;
                                    return;
                                }
                            }

                            // The new-entries dialog is shown only when something is new;
                            // otherwise handleNewElementsAllowed stays false and InsertNewElements
                            // does not run.
                            var showDialogNewEntries = new ShowNewImportingElemetsDialog(newTeacherList, newPupilList, newClassList);
                            if (newTeacherList.Count > 0 || newPupilList.Count > 0 || newClassList.Count > 0)
                            {
                                var dialogResult = showDialogNewEntries.ShowDialog();
                                if (dialogResult == DialogResult.OK)
                                {
                                    handleNewElementsAllowed = true;
                                }
                                else
                                {
                                    DialogResult = DialogResult.Abort;
                                    return;
                                }
                            }

                            // On OK the delta lists are replaced by the entries selected in the
                            // dialog, so unticked changes are not sent.
                            var showDialogDeltaEntries = new ShowDeltaElemetsDialog(deltaTeacherList, deltaPupilList, sameNameTeacherDictionary, sameNamePupilDictionary);
                            if (deltaTeacherList.Count > 0 || deltaPupilList.Count > 0)
                            {
                                var dialogResult = showDialogDeltaEntries.ShowDialog();
                                if (dialogResult == DialogResult.OK)
                                {
                                    handleDeltaElementsAllowed = true;

                                    deltaTeacherList = showDialogDeltaEntries.SelectedTeacherDeltaList;
                                    deltaPupilList = showDialogDeltaEntries.SelectedPupilDeltaList;
                                }
                                else
                                {
                                    DialogResult = DialogResult.Abort;
                                    return;
                                }
                            }

                            // Confirmed pairs need StartSync to run even when no delta dialog was
                            // shown, since StartSync gives them their uids; this flag is what lets
                            // the worker start.
                            if (sameNameTeacherDictionary.Count > 0 || sameNamePupilDictionary.Count > 0)
                            {
                                handleDeltaElementsAllowed = true;
                            }

                            // Deletion needs two confirmations: the selection in the dialog and
                            // Yes to the warning. An OK with nothing selected leaves
                            // handleDeleteElementsAllowed false, so nothing is deleted.
                            var showDialogDeleteEntries = new ShowDeleteElementsDialog(deleteTeacherList, deletePupilList);
                            if (deleteTeacherList.Count > 0 || deletePupilList.Count > 0)
                            {
                                var dialogResult = showDialogDeleteEntries.ShowDialog();
                                if (dialogResult == DialogResult.OK)
                                {
                                    selectedTeacherList = showDialogDeleteEntries.SelectedTeacherList;
                                    selectedPupilList = showDialogDeleteEntries.SelectedPupilList;

                                    if (selectedTeacherList.Count > 0 || selectedPupilList.Count > 0)
                                    {
                                        if (MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.DeleteAllPersonsQuestion.Text"),
                                            WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.DeleteAllPersonsQuestion.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                        {
                                            handleDeleteElementsAllowed = true;
                                        }
                                        else
                                        {
                                            DialogResult = DialogResult.Abort;
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    DialogResult = DialogResult.Abort;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // CreateActualClassList has shown its own messages; only status and
                            // cursor are reset before leaving.
                            PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
                            PluginClass.GetAdminForm().Cursor = Cursors.Default;
                            return;
                        }
                    }
                    else
                    {
                        // The pupil file could not be read; status and cursor are reset before
                        // leaving.
                        PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
                        PluginClass.GetAdminForm().Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    // The teacher file could not be read; status and cursor are reset before
                    // leaving.
                    PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
                    PluginClass.GetAdminForm().Cursor = Cursors.Default;
                    return;
                }

                var showHandle = true;
                // StartSync runs only when at least one of the three steps was allowed.
                if (handleNewElementsAllowed == false && handleDeltaElementsAllowed == false && handleDeleteElementsAllowed == false)
                {
                    showHandle = false;
                }

                if (showHandle == true)
                {
                    PluginClass.GetAdminForm().Cursor = Cursors.WaitCursor;
                    PluginClass.GetAdminForm().Refresh();
                    // Same pattern as the information step: the worker starts first, then the
                    // modal progress form that its completion handler ends.
                    SyncBackgroundWorker.RunWorkerCompleted += SyncBackgroundWorkerCompleted;
                    SyncBackgroundWorker.RunWorkerAsync();
                    synchronizeProgressForm.SetParent();
                    synchronizeProgressForm.ShowDialog();

                    // Passwords exist only for accounts created in this run, so the file is
                    // offered only when new elements were allowed.
                    if (handleNewElementsAllowed)
                        ShowAndSaveNewPasswords(false);
                }
            }

            // syncSucceeded keeps its initial true when StartSync did not run or no main files
            // were given, so the additional-teacher step can still run.
            var ret = syncSucceeded;
            if (ret && additionalMemberListExists)
            {
                // Without main files nothing has hidden the form or set the wait cursor yet, so
                // that happens here.
                if (normalMemberListsExists == false)
                {
                    Hide();
                    PluginClass.GetAdminForm().BringToFront();
                    PluginClass.GetAdminForm().Refresh();

                    PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.InformationsAreSelected.Text");
                    PluginClass.GetAdminForm().Cursor = Cursors.WaitCursor;
                    Application.DoEvents();
                }

                // Runs after a main sync that succeeded, against a freshly loaded member list.
                ret = AddAdditionalMember();
            }
            if (ret == true && normalMemberListsExists == true)
            {
                // Empty-class cleanup runs only after a main sync that succeeded, and only if the
                // additional-file step succeeded or was not run.
                DeleteEmptyClassAndMapping();
            }

            // DialogResult becomes OK only when the main files were synchronised.
            if (ret == true && normalMemberListsExists == true)
            {
                DialogResult = DialogResult.OK;
                PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
            }

            if ((normalMemberListsExists == true || additionalMemberListExists == true) && ret == true)
            {
                var result = MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelection.Success.Text"));
            }

            // Final reset for every path that reaches the end, failures included.
            Cursor.Current = Cursors.Default;
            PluginClass.GetAdminForm().Cursor = Cursors.Default;
            PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
            
            Hide();
        }
              
        /// <summary>
        /// Shows the expected layout of the pupil file; no field of this form changes.
        /// </summary>
        private void PupilFormatButtonClick(object sender, EventArgs e)
        {
            var dialog = new LusdSynchronizePupilFileFormat();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Processes the additional-teacher file, which has one entry per teacher and class.
        /// Entries are reported and removed from LusdTeacherDictionary, so they are not joined,
        /// when their class is not on the platform, or when their teacher is found neither by uid
        /// nor by name. A teacher who is a member but not the moderator of a class, and whom the
        /// file does not list for that class, is removed from it. Every remaining entry is then
        /// joined to its class without moderator rights. Returns false if the member list or a
        /// class's member list cannot be loaded, the file cannot be read, or a dialog is cancelled.
        /// </summary>
        private bool AddAdditionalMember()
        {
            var index = 0;
            var classNotFoundList = new List<LusdTeacher>();
            var teacherNotFoundList = new List<LusdTeacher>();
            var addClassTeacherRightList = new List<LusdTeacher>();
            var removeNonModeratorTeacherList = new List<LusdTeacher>();
            var removeNonModeratorTeacherDictionary = new Dictionary<WebweaverUser, WebweaverUser>();

            // Sets the static flag in LusdTeacher before the file is read; it equals
            // additionalMemberListExists, which is true on every call from OKButtonClick.
            LusdTeacher.AddionalMember = additionalMemberListExists;
            // The candidate dictionaries still hold the pairs of the main run; they are emptied so
            // the dialog below shows only this file's candidates.
            matchingLusdPupil.Clear();
            matchingWebweaverPupil.Clear();
            matchingWebweaverTeacher.Clear();
            matchingLusdTeacher.Clear();

            // A fresh member list, so the checks below see what the main sync created or changed.
            if (!PluginClass.GetAdminForm().GetMemberList(0, false))
            {
                PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.Ready.Text");
                return false;
            }

            PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.ReadAdditionalMemberFile.Text");
            var lTeacher = LusdTeacher.ReadTeacherItemsFromFile(AdditionalMemberFilePathTextBox.Text, FirstLineInAdditionalMemberFileIsHeadlineCheckBox.Checked);
            if (lTeacher == true)
            {
                // A copy is iterated because entries are removed from LusdTeacherDictionary inside
                // the loop; changing a Dictionary while enumerating it throws
                // InvalidOperationException.
                var allowedList = new List<LusdTeacher>();
                foreach (var teacherItem in LusdTeacher.LusdTeacherDictionary.Values)
                {
                    allowedList.Add(teacherItem);
                }

                PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.CheckClassExists.Text");
                foreach (var teacherItem in allowedList)
                {
                    //Check if class exist
                    if (MainForm.WebweaverClassDictionary.ContainsKey(teacherItem.ClassId.ToLower().Trim()) == false)
                    {
                        // Unknown class: the entry is listed for the report and removed from the
                        // dictionary under the key uid + "-" + class name, so the join loop at the
                        // end does not reach it.
                        classNotFoundList.Add(teacherItem);
                        if (!addClassTeacherRightList.Contains(teacherItem))
                            addClassTeacherRightList.Add(teacherItem);
                        if (LusdTeacher.LusdTeacherDictionary.ContainsKey(teacherItem.Uid + "-" + teacherItem.ClassName))
                            LusdTeacher.LusdTeacherDictionary.Remove(teacherItem.Uid + "-" + teacherItem.ClassName);
                        continue;
                    }

                    if (string.IsNullOrEmpty(teacherItem.ClassId) == false && MainForm.WebweaverClassDictionary.ContainsKey(teacherItem.ClassId.ToLower().Trim()))
                    {
                        // The class login is stored on the entry; the removal loop compares it
                        // with each class account's login.
                        teacherItem.ClassLogin = MainForm.WebweaverClassDictionary[teacherItem.ClassId.ToLower().Trim()].Login;
                    }

                    //Check if teacher exist
                    PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.CheckTeacherExists.Text");
                    // Found by uid: the entry stays, and its WebweaverLogin is set to the platform
                    // login so the removal loop can recognise it.
                    if (MainForm.WebweaverTeacherDictionary.ContainsKey(teacherItem.Uid.ToLower().Trim()))
                    {
                        if (!removeNonModeratorTeacherList.Contains(teacherItem))
                            removeNonModeratorTeacherList.Add(teacherItem);
                        if (LusdTeacher.LusdTeacherDictionary.ContainsKey(teacherItem.Uid + "-" + teacherItem.ClassName))
                            LusdTeacher.LusdTeacherDictionary[teacherItem.Uid + "-" + teacherItem.ClassName].WebweaverLogin = MainForm.WebweaverTeacherDictionary[teacherItem.Uid.ToLower().Trim()].Login;
                    }
                    else
                    {
                        var sameNameEntryFound = false;

                        string lusdLastName = teacherItem.LastName.Trim().ToLower();
                        string lusdFirstName = teacherItem.FirstName.Trim().ToLower();

                        var lusdLastNameWithReplacedSpaces = CreateWebweaverUserName(teacherItem.LastName, "-", false);
                        var lusdFirstNameWithReplacedSpaces = CreateWebweaverUserName(teacherItem.FirstName, "-", false);

                        var lusdLastNameWithoutSpaces = CreateWebweaverUserName(teacherItem.LastName, string.Empty, false);
                        var lusdFirstNameWithoutSpaces = CreateWebweaverUserName(teacherItem.FirstName, string.Empty, false);

                        PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.CheckSameNameTeacherExists.Text");
                        // Name comparison as in CheckForNewElements, on the login part before '@';
                        // here the first similar teacher ends the search, so each entry gets at
                        // most one candidate.
                        foreach (var webweaverUser in MainForm.WebweaverTeacherDictionary.Values)
                        {
                            if (!string.IsNullOrEmpty(webweaverUser.Uid))
                            {
                                var webweaverFullName = webweaverUser.FullName.ToLower().Trim();
                                var webweaverLogin = webweaverUser.Login.Substring(0, webweaverUser.Login.IndexOf("@"));
                                var webweaverUid = webweaverUser.Uid;

                                if ((webweaverUid.Contains(lusdLastName) && webweaverUid.Contains(lusdFirstName)) || 
                                    (webweaverFullName.Contains(lusdLastName) && webweaverFullName.Contains(lusdFirstName)) || 
                                    (webweaverLogin.Contains(lusdLastNameWithReplacedSpaces) && webweaverLogin.Contains(lusdFirstNameWithReplacedSpaces))
                                    || (webweaverLogin.Contains(lusdLastNameWithoutSpaces) && webweaverLogin.Contains(lusdFirstNameWithoutSpaces)))
                                {
                                    matchingWebweaverTeacher.Add(index, webweaverUser);
                                    matchingLusdTeacher.Add(index, teacherItem);
                                    index++;
                                    sameNameEntryFound = true;
                                    break;
                                }
                            }
                        }

                        // Neither a name candidate nor a platform teacher with the uid
                        // LusdTeacher.GenerateID builds: the entry is reported and removed like
                        // one with an unknown class. An entry with a name candidate stays in the
                        // dictionary until the dialog below decides.
                        if (sameNameEntryFound == false && !MainForm.WebweaverTeacherDictionary.ContainsKey(LusdTeacher.GenerateID(teacherItem)))
                        {
                            teacherNotFoundList.Add(teacherItem);
                            //new teacher
                            if (!addClassTeacherRightList.Contains(teacherItem))
                                addClassTeacherRightList.Add(teacherItem);
                            if (LusdTeacher.LusdTeacherDictionary.ContainsKey(teacherItem.Uid + "-" + teacherItem.ClassName))
                                LusdTeacher.LusdTeacherDictionary.Remove(teacherItem.Uid + "-" + teacherItem.ClassName);
                        }
                    }
                }

                // index counts the candidate pairs, so the dialog appears only when there is at
                // least one.
                if (index > 0)
                {
                    var showDialog = new ShowMatchingPersonsDialog(ref matchingWebweaverTeacher, ref matchingLusdTeacher, ref matchingWebweaverPupil, ref matchingLusdPupil);
                    showDialog.ShowDialog();
                    if (showDialog.DialogResult == DialogResult.Cancel)
                        return false;
                    // When the dialog sets bSkipTeacher, its pairs and its new-teacher list are
                    // not applied.
                    if (showDialog.bSkipTeacher == false)
                    {
                        sameNameTeacherDictionary = showDialog.teacherMatchingDictionary;
                        if (showDialog.newTeacherList.Count > 0)
                        {
                            // Candidates the user rejected count as not found and are removed from
                            // the dictionary, as above.
                            foreach (var imported in showDialog.newTeacherList)
                            {
                                teacherNotFoundList.Add(imported);
                                if (!addClassTeacherRightList.Contains(imported))
                                    addClassTeacherRightList.Add(imported);
                                if (LusdTeacher.LusdTeacherDictionary.ContainsKey(imported.Uid + "-" + imported.ClassName))
                                    LusdTeacher.LusdTeacherDictionary.Remove(imported.Uid + "-" + imported.ClassName);
                            }
                        }

                        if (sameNameTeacherDictionary.Count > 0)
                        {
                            // teacherReverseMatchingHashtable maps file entries to the chosen
                            // platform users; their logins are what the join loop uses for entries
                            // without a known uid.
                            foreach (var teacherItem in showDialog.teacherReverseMatchingHashtable.Keys)
                            {
                                teacherItem.WebweaverLogin = showDialog.teacherReverseMatchingHashtable[teacherItem].Login;
                            }
                        }
                    }
                }

                // Cancelling either report ends the method with false before it has sent any
                // request that changes the platform.
                if (classNotFoundList.Count != 0)
                {
                    var showDialog = new ShowAdditionalMember(classNotFoundList);
                    showDialog.SetTitel("Klasse auf der Plattform nicht gefunden");
                    showDialog.ShowDialog();
                    if (showDialog.DialogResult == DialogResult.Cancel)
                        return false;
                }

                if (teacherNotFoundList.Count != 0)
                {
                    var showDialog = new ShowAdditionalMember(teacherNotFoundList);
                    showDialog.SetTitel("Lehrer auf der Plattform nicht gefunden");
                    showDialog.ShowDialog();
                    if (showDialog.DialogResult == DialogResult.Cancel)
                        return false;
                }

                PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.RemoveNonModeratorTeacher.Text");
                // For each class, members of type "0" (the type ImportNewTeachers gives teachers)
                // from the class's domain who are platform teachers, not its moderator and not
                // listed for this class in the file are recorded for removal.
                foreach (var webweaverClass in MainForm.WebweaverClassDictionary.Values)
                {
                    var teacherList = GetClassMemberList(0, webweaverClass.Login);
                    // A failed member-list request ends the method with false.
                    if (teacherList == null) return false;
                    foreach (var lusdTeacher in teacherList)
                    {
                        if (lusdTeacher["type"].ToString() != "0")
                            continue;

                        var strLogin = (string)lusdTeacher["login"];
                        // Example: member "t@dom" and class "7b@dom" share "dom" and are checked
                        // further; a member from another domain is skipped.
                        if (strLogin.Substring(strLogin.IndexOf("@") + 1) != (webweaverClass.Login.Substring(webweaverClass.Login.IndexOf("@") + 1)))
                            continue;

                        WebweaverUser webweaverTeacher = null;
                        foreach (var keyValuePair in MainForm.WebweaverTeacherDictionary)
                        {
                            if (keyValuePair.Value.Login == (string)lusdTeacher["login"])
                            {
                                webweaverTeacher = keyValuePair.Value;
                                break;
                            }
                        }
                        if (webweaverTeacher == null) continue;
                        if (webweaverClass.Moderator == webweaverTeacher.Login) continue;

                        var bLusdTeacherFound = false;
                        foreach (var lusdTeacherEntry in LusdTeacher.LusdTeacherDictionary.Values)
                        {
                            if (lusdTeacherEntry.WebweaverLogin == webweaverTeacher.Login && lusdTeacherEntry.ClassLogin == webweaverClass.Login)
                            {
                                bLusdTeacherFound = true;
                                break;
                            }
                        }

                        if (bLusdTeacherFound == false)
                        {
                            // Keyed by teacher, so a teacher is recorded only together with the
                            // first class met in this loop.
                            if (removeNonModeratorTeacherDictionary.ContainsKey(webweaverTeacher) == false)
                            {
                                removeNonModeratorTeacherDictionary.Add(webweaverTeacher, webweaverClass);
                            }
                        }
                    }
                }

                // One RemoveTeachersFromClass request per recorded teacher; its result is not
                // read.
                foreach (var webweaverUser in removeNonModeratorTeacherDictionary.Keys)
                {
                    var teacherLogin = webweaverUser.Login;
                    var leftClassLoginList = new List<string>();
                    leftClassLoginList.Add(removeNonModeratorTeacherDictionary[webweaverUser].Login);
                    RemoveTeachersFromClass(teacherLogin, leftClassLoginList);
                }

                PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.AddAdditinalTeacher.Text");
                // Every entry still in the dictionary joins its class without moderator rights. A
                // known uid gives the login directly; otherwise the login stored by the matching
                // dialog is used.
                foreach (var lusdTeacherEntry in LusdTeacher.LusdTeacherDictionary.Values)
                {
                    if (MainForm.WebweaverTeacherDictionary.ContainsKey(lusdTeacherEntry.Uid.ToLower().Trim()) && MainForm.WebweaverTeacherDictionary[lusdTeacherEntry.Uid.ToLower().Trim()] != null)
                    {
                        var teacherLogin = MainForm.WebweaverTeacherDictionary[lusdTeacherEntry.Uid.ToLower().Trim()].Login;
                        var joinClassLoginList = new List<string>();
                        joinClassLoginList.Add(lusdTeacherEntry.ClassLogin);
                        InsertTeachersIntoClasses(teacherLogin, joinClassLoginList, false);
                    }
                    else
                    {
                        var teacherLogin = lusdTeacherEntry.WebweaverLogin;
                        var joinClassLoginList = new List<string>();
                        joinClassLoginList.Add(lusdTeacherEntry.ClassLogin);
                        InsertTeachersIntoClasses(teacherLogin, joinClassLoginList, false);
                    }                    
                }
            }

            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Makes each teacher in the list the moderator of the first class it leads in the file,
        /// all in one request, then joins them through InsertTeachersIntoClasses(ArrayList). The
        /// list must hold LusdTeacher objects; another type throws InvalidCastException, which ends
        /// in the retry path.
        /// </summary>
        private bool AddClassTeacherAsModeratorToClass(ArrayList classTeacherList)
        {
            try
            {
                // Three header entries plus one SetUser entry per teacher; SetUser's fourth
                // argument carries the moderator login, as in RemoveTeachersFromClass.
                var moderatorTeacher = new string[3 + classTeacherList.Count][][];
                moderatorTeacher[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                moderatorTeacher[1] = DataTypes.SetOptions(string.Empty);
                moderatorTeacher[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);

                var count = 3;
                foreach (var newTeacher in classTeacherList)
                {
                    var classIdName = GetClassForTeacher(((LusdTeacher)newTeacher).CombinedName);
                    var classLogin = GetLoginForClassName(classIdName).Trim();
                    var teacherLogin = GetLoginForTeacher(((LusdTeacher)newTeacher).Uid).Trim();
                    moderatorTeacher[count] = DataTypes.SetUser(classLogin, string.Empty, string.Empty, teacherLogin);
                    count++;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(moderatorTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);
                                var memberIndex = -1;
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                        break;
                                    }
                                }

                                if (memberIndex >= 0)
                                {
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                    localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    // Returned users replace their entries in the class
                                    // dictionary, keyed by uid index.
                                    MainForm.WebweaverClassDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // The membership step runs only after the moderator request succeeded, and
                    // true is returned whatever it returns.
                    InsertTeachersIntoClasses(classTeacherList);
                    return true;
                }
                else
                {
                    // A refused request still carries a session id, which is kept for the next
                    // call.
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                }
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // An exception resends the request once through Again; the nested
                // InsertTeachersIntoClasses then also runs with retrying set, so it gets no retry
                // of its own.
                return !retrying && Again(() => AddClassTeacherAsModeratorToClass(classTeacherList));
            }
            return false;
        }

        /// <summary>
        /// Same as the ArrayList form, but the caller supplies class name to teacher pairs, so a
        /// teacher can become moderator of several classes in one request. InsertNewElements and
        /// MoveTeachersIntoNewClass use it.
        /// </summary>
        private bool AddClassTeacherAsModeratorToClass(Dictionary<string, LusdTeacher> classTeacher)
        {
            try
            {
                var moderatorTeacher = new string[3 + classTeacher.Count][][];
                moderatorTeacher[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                moderatorTeacher[1] = DataTypes.SetOptions(string.Empty);
                moderatorTeacher[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);

                var count = 3;
                foreach (KeyValuePair<string, LusdTeacher> newTeacher in classTeacher)
                {
                    // Class names become logins; a name without a class account gets a newly built
                    // login (see GetLoginForClassName).
                    string classLogin = GetLoginForClassName(newTeacher.Key);
                    string teacherLogin = GetLoginForTeacher(newTeacher.Value.Uid);
                    moderatorTeacher[count] = DataTypes.SetUser(classLogin, string.Empty, string.Empty, teacherLogin);
                    count++;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(moderatorTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);
                                var memberIndex = -1;
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                        break;
                                    }
                                }

                                if (memberIndex >= 0)
                                {
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                    localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    MainForm.WebweaverClassDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    InsertTeachersIntoClasses(classTeacher);
                    return true;
                }
                else
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                }
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any exception resends the whole request once by calling the method again with the
                // same arguments; a second exception gives false.
                return !retrying && Again(() => AddClassTeacherAsModeratorToClass(classTeacher));
            }
            return false;
        }

        /// <summary>
        /// Makes one teacher moderator of each class login in the list, then joins the teacher,
        /// with rights, to the classes it does not yet belong to. HandleDeltaForTeachers reaches it
        /// through MoveTeachersIntoNewClass.
        /// </summary>
        private bool AddClassTeacherAsModeratorToClass(string teacherLogin, List<string> classLoginList)
        {
            try
            {
                var moderatorTeacher = new string[3 + classLoginList.Count][][];
                moderatorTeacher[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                moderatorTeacher[1] = DataTypes.SetOptions(string.Empty);
                moderatorTeacher[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);

                var count = 3;
                foreach (var newTeacherLogin in classLoginList)
                {
                    // The class login goes first and the teacher's login last, in the moderator
                    // position of SetUser.
                    moderatorTeacher[count] = DataTypes.SetUser(newTeacherLogin, string.Empty, string.Empty, teacherLogin);
                    count++;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(moderatorTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                var memberIndex = -1;
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                        break;
                                    }
                                }
                                if (memberIndex >= 0)
                                {
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                    localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    MainForm.WebweaverClassDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    // A copy is iterated because classLoginList, the caller's own list, is
                    // shortened inside the loop. Each class costs one member-list request; a null
                    // list from a failed request throws in foreach, and the outer catch then takes
                    // the retry path.
                    foreach (var classLogin in new List<string>(classLoginList))
                    {
                        var membershipList = GetClassMemberList(0, classLogin);
                        foreach (var userHashtable in membershipList)
                        {
                            if (((string)userHashtable["login"]) == teacherLogin)
                            {
                                classLoginList.Remove(classLogin);
                                break;
                            }
                        }
                    }
                    if (classLoginList.Count > 0)
                    {
                        // Joins with moderator rights, three request entries per class.
                        InsertTeachersIntoClasses(teacherLogin, classLoginList, true);
                    }

                    return true;
                }
                else
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                }
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                        ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                return !retrying && Again(() => AddClassTeacherAsModeratorToClass(teacherLogin, classLoginList));
            }
            return false;
        }

        /// <summary>
        /// Gives a platform pupil the uid LusdPupil.GenerateID builds from the file entry, and
        /// sends its current MappingANumber as mapping1, so a mapping set by MatchPupils is stored
        /// in the same request. Returns false after an error message or an exception, without a
        /// retry.
        /// </summary>
        private bool ChangeUidForPupil(WebweaverUser singleWebweaverUser, LusdPupil singleLusdPupil)
        {
            try
            {
                string[][][] requestParams =
                {
                    DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId),
                    DataTypes.SetOptions(string.Empty),
                    DataTypes.SetFocus("administration", Plugin.PluginClass.Institution),
                    new[]
                    {
                        new[] {"method", "set_user"},
                        new[] {"login", singleWebweaverUser.Login},
                        new[] {"uid", LusdPupil.GenerateID(singleLusdPupil)},
                        new[] {"mapping1", singleWebweaverUser.MappingANumber.ToString()}
                    }
                };

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse =
                    new PriveTix.HandleWebWeaverWebServiceResponse(
                        (Hashtable) webServiceCaller.RequestFunctionFromWebServiceResultObject(requestParams));

                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId =
                        (string) webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i)
                                .GetType() == typeof (Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser =
                                    (Hashtable)
                                        webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                var memberIndex = -1;
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                        break;
                                    }
                                }

                                if (memberIndex >= 0)
                                {
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                    localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    // Stored under the new uid index; an entry under the old index
                                    // stays in the pupil dictionary.
                                    MainForm.WebweaverPupilDictionary[newWebWeaverUserEntry.UidIndex] =
                                        newWebWeaverUserEntry;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;
                }
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                                    ((string) webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))),
                                WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Rebuilds LusdClasses.ClassesDictionary from the pupils' classes and links each class to
        /// the uid of the file teacher whose CombinedName matches the class teacher named in the
        /// pupil file. Returns false, after one message per conflicting pupil, when pupils of the
        /// same class name different class teachers.
        /// </summary>
        private bool CreateActualClassList()
        {
            var ret = true;
            // Cleared first, so classes of an earlier run don't remain.
            LusdClasses.ClassesDictionary.Clear();
            foreach (var lusdPupil in LusdPupil.LusdPupilDictionary.Values)
            {
                var classEntry = new LusdClasses();
                classEntry.ClassName = lusdPupil.LusdClass.ClassName;
                classEntry.ClassTeacherCombinedName = lusdPupil.LusdClass.ClassTeacherCombinedName;

                if (LusdClasses.ClassesDictionary.ContainsKey(classEntry.ClassId) == false)
                {
                    foreach (var lusdTeacher in LusdTeacher.LusdTeacherDictionary.Values)
                    {
                        if (lusdTeacher.CombinedName == classEntry.ClassTeacherCombinedName)
                        {
                            classEntry.ClassTeacherId = lusdTeacher.Uid;
                            break;
                        }
                    }
                    // The class is stored only when its ClassTeacherId differs from the empty
                    // string after the search.
                    if (classEntry.ClassTeacherId != string.Empty)
                    {
                        LusdClasses.ClassesDictionary.Add(classEntry.ClassId, classEntry);
                    }
                }
                else
                {
                    var dictEntry = LusdClasses.ClassesDictionary[classEntry.ClassId];

                    foreach (var lusdTeacher in LusdTeacher.LusdTeacherDictionary.Values)
                    {
                        if (lusdTeacher.CombinedName == classEntry.ClassTeacherCombinedName)
                        {
                            classEntry.ClassTeacherId = lusdTeacher.Uid;
                            break;
                        }
                    }

                    // Example: the first pupil of class 7b names teacher T1, a later one names T2
                    // with another uid; the message shows "7b" for %1 and that pupil's name for
                    // %2, the result becomes false, and the first stored teacher stays.
                    if (classEntry.ClassTeacherId != dictEntry.ClassTeacherId)
                    {
                        var msg = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.WrongClassTeacherId.Text");
                        MessageBox.Show(msg.Replace("%1", classEntry.ClassName).Replace("%2", lusdPupil.FirstName + " " + lusdPupil.LastName), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.WrongClassTeacherId.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ret = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Keeps the classes that have no mapping for roleId, judged by ClassId, and sends them by
        /// ClassName. Returns false without a request when nothing is missing, so false here does
        /// not mean failure.
        /// </summary>
        private bool CreateNewMappingsForRole(List<LusdClasses> newClassesList, int roleId)
        {
            var realNewClassesList = new List<string>();
            foreach (var classEntry in newClassesList)
            {
                //fehlende Mappings werden von der Admin vor die Klasse gesetzt
                if (GetMappingIdForClassRole(classEntry.ClassId, roleId) == 0)
                {
                    realNewClassesList.Add(classEntry.ClassName);
                }
            }
            if (realNewClassesList.Count == 0)
            {
                return false;
            }
            return CreateNewMappingsForRole(realNewClassesList, roleId);
        }

        /// <summary>
        /// The same filter for platform class accounts: the lookup uses Uid as stored, not
        /// UidIndex, and the mapping is created under Name.
        /// </summary>
        private bool CreateNewMappingsForRole(List<WebweaverUser> newClassesList, int roleId)
        {
            var realNewClassesList = new List<string>();
            foreach (var classEntry in newClassesList)
            {
                //fehlende Mappings werden von der Admin vor die Klasse gesetzt
                if (GetMappingIdForClassRole(classEntry.Uid, roleId) == 0)
                {
                    realNewClassesList.Add(classEntry.Name);
                }
            }
            if (realNewClassesList.Count == 0)
            {
                return false;
            }
            return CreateNewMappingsForRole(realNewClassesList, roleId);
        }

        /// <summary>
        /// Sends one add_mapping group per name, with type roleId. Mappings in the reply are added
        /// to WebweaverUser.MappingList, so GetMappingIdForClassRole finds them without a reload.
        /// </summary>
        private bool CreateNewMappingsForRole(List<string> classesList, int roleId)
        {
            try
            {
                var mappings = new string[3 + classesList.Count][][];
                mappings[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                mappings[1] = DataTypes.SetOptions(string.Empty);
                mappings[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (var i = 0; i < classesList.Count; i++)
                {
                    mappings[3 + i] = new string[3][];
                    mappings[3 + i][0] = new[] { "method", "add_mapping" };
                    mappings[3 + i][1] = new[] { "type", roleId.ToString() };
                    // The name entry is created with an empty value and filled by the next
                    // statement.
                    mappings[3 + i][2] = new[] { "name", string.Empty };
                    mappings[3 + i][2][1] = classesList[i];
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(mappings));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");

                    var strMappingResponse = "mapping";
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable(strMappingResponse).GetType() == typeof(Hashtable))
                            {
                                var responseMapping = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strMappingResponse);
                                var newMappingEntry = new MappingEntry();

                                newMappingEntry.Name = (string)responseMapping["name"];
                                newMappingEntry.Id = (int)responseMapping["id"];
                                newMappingEntry.Type = roleId;
                                newMappingEntry.SubType = (int)responseMapping["sub_type"];

                                // MappingList.Add throws for an id already present; the inner
                                // catch then skips that mapping.
                                WebweaverUser.MappingList.Add(newMappingEntry.Id, newMappingEntry);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        strMappingResponse = "mapping_" + (i - 1);
                    }
                    return true;
                }
                // A refused request still yields a session id, which is kept before the message.
                ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // One retry through Again on an exception.
                return !retrying && Again(() => CreateNewMappingsForRole(classesList, roleId));
            }
            return false;
        }

        /// <summary>
        /// Deletes the given mappings by id in one request, but only those still found by name for
        /// roleId, and each only once. Returns false without a request when none remains, and false
        /// after an error message or an exception.
        /// </summary>
        private bool DeleteMappingsForRoleRequired(List<MappingEntry> deleteMappingList, int roleId)
        {
            if (deleteMappingList.Count == 0)
                return false;

            var realDeleteMappingList = new List<MappingEntry>();
            foreach (var deleteMappingEntry in deleteMappingList)
            {
                // Checked through GetMappingIdForClassRole, which may reload the mapping list
                // once.
                if (GetMappingIdForClassRole(deleteMappingEntry.Name.ToLower().Trim(), roleId) != 0 && !realDeleteMappingList.Contains(deleteMappingEntry))
                {
                    realDeleteMappingList.Add(deleteMappingEntry);
                }
            }
            if (realDeleteMappingList.Count == 0)
                return false;

            try
            {
                var mappings = new string[3 + realDeleteMappingList.Count][][];
                mappings[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                mappings[1] = DataTypes.SetOptions(string.Empty);
                mappings[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (var i = 0; i < realDeleteMappingList.Count; i++)
                {
                    mappings[3 + i] = new string[2][];
                    mappings[3 + i][0] = new[] { "method", "delete_mapping" };
                    mappings[3 + i][1] = new[] { "id", realDeleteMappingList[i].Id.ToString() };
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(mappings));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");

                    var strMappingResponse = "mapping";
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable(strMappingResponse).GetType() == typeof(Hashtable))
                            {
                                var responseMapping = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strMappingResponse);
                                var newMappingEntry = new MappingEntry();
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        strMappingResponse = "mapping_" + (i - 1);
                    }
                    // The local MappingList keeps the deleted entries; only the next reload
                    // reflects the deletion.
                    return true;
                }
                ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Deletes every account in the list by login in one request. On success the objects are
        /// removed from MainForm.WebweaverUserList only; returns false after an error message, or
        /// silently after an exception.
        /// </summary>
        private bool DeleteMembers(List<WebweaverUser> deleteList)
        {
            try
            {
                var deleteRequest = new string[3 + deleteList.Count][][];
                deleteRequest[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                deleteRequest[1] = DataTypes.SetOptions(string.Empty);
                deleteRequest[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                var count = 3;
                for (var i = 0; i < deleteList.Count; i++)
                {
                    deleteRequest[count] = new string[2][];
                    deleteRequest[count][0] = new[] { "method", "delete_user" };
                    deleteRequest[count][1] = new[] { "login", deleteList[i].Login };
                    count++;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(deleteRequest));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    foreach (var webweaverUser in deleteList)
                    {
                        MainForm.WebweaverUserList.Remove(webweaverUser);
                    }
                    return true;
                }
                else
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                        ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Finds a class account (RoleNumber 19) by login, ignoring case, and returns its Name, or
        /// an empty string.
        /// </summary>
        private string GetClassNameForLogin(string classLogin)
        {
            foreach (var webweaverUser in MainForm.WebweaverClassDictionary.Values)
            {
                if (webweaverUser.RoleNumber == 19 && webweaverUser.Login.ToLower() == classLogin.ToLower())
                {
                    return webweaverUser.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the lowercased login of the class account whose full name equals className,
        /// ignoring case and outer spaces, or whose login part before '@' equals className
        /// normalised without spaces. Without such an account it returns the login
        /// CreateWebweaverUserName would build for a new account of that name plus the
        /// institution's domain, the same call ImportNewClasses uses for new class logins.
        /// </summary>
        private string GetLoginForClassName(string className)
        {
            foreach (var webweaverUser in MainForm.WebweaverClassDictionary.Values)
            {
                if (webweaverUser.RoleNumber == 19)
                {
                    if (webweaverUser.FullName.ToLower().Trim() == className.ToLower().Trim() || webweaverUser.Login.Substring(0, webweaverUser.Login.IndexOf("@")) == StringHandler.NormaliseString(className, string.Empty))
                    {
                        return webweaverUser.Login.ToLower();
                    }
                }
            }
            return CreateWebweaverUserName(className, "-", true) + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@")); ;
        }

        /// <summary>
        /// Login of the platform pupil (RoleNumber 1) whose uid index equals the given uid
        /// lowercased and trimmed; an empty string when there is none.
        /// </summary>
        private string GetLoginForPupil(string uid)
        {
            foreach (var lusdPupil in MainForm.WebweaverPupilDictionary.Values)
            {
                if (!string.IsNullOrEmpty(lusdPupil.Uid) && lusdPupil.RoleNumber == 1 && lusdPupil.UidIndex == uid.ToLower().Trim())
                {
                    return lusdPupil.Login;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Login of the platform teacher (RoleNumber 0) whose uid index equals the given uid
        /// lowercased and trimmed; an empty string when there is none.
        /// </summary>
        private string GetLoginForTeacher(string uid)
        {
            foreach (var lusdTeacher in MainForm.WebweaverTeacherDictionary.Values)
            {
                if (!string.IsNullOrEmpty(lusdTeacher.Uid) && lusdTeacher.RoleNumber == 0 && lusdTeacher.UidIndex == uid.ToLower().Trim())
                {
                    return lusdTeacher.Login;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns up to count items starting at startIndex; unlike List.GetRange it does not throw
        /// for a range past the end. Example: [a, b, c] with start 2 and count 2 gives [c].
        /// </summary>
        private List<string> GetPartOfList(List<string> inputList, int startIndex, int count)
        {
            var returnlist = new List<string>();
            for (var i = 0; i < inputList.Count; i++)
            {
                if (i >= startIndex && returnlist.Count < count)
                {
                    returnlist.Add(inputList[i]);
                }
            }
            return returnlist;
        }

        /// <summary>
        /// Deletes in chunks of maxListSizeForConnection and stops at the first failed chunk, so
        /// chunks sent before it stay deleted.
        /// </summary>
        private bool HandleDeleteForMembers(List<WebweaverUser> deleteList)
        {
            var count = 0;
            while (count < deleteList.Count)
            {
                if (!DeleteMembers(deleteList.GetRange(count, maxListSizeForConnection)))
                {
                    return false;
                }
                count += maxListSizeForConnection;
            }
            return true;
        }

        /// <summary>
        /// All removals from old classes come first; then, per chunk, the join to the new class and
        /// the new mapping. A delta with both logins is in both lists. Stops at the first failure.
        /// </summary>
        private bool HandleDeltaForPupils(List<LusdPupilDelta> pupilDeltaList)
        {
            var removePupilDeltaList = new List<LusdPupilDelta>();
            var insertPupilDeltaList = new List<LusdPupilDelta>();

            foreach (LusdPupilDelta pupilDelta in pupilDeltaList)
            {
                if (!string.IsNullOrEmpty(pupilDelta.OldClassLogin))
                {
                    removePupilDeltaList.Add(pupilDelta);
                }

                if (!string.IsNullOrEmpty(pupilDelta.NewClassLogin))
                {
                    insertPupilDeltaList.Add(pupilDelta);
                }
            }

            var count = 0;
            while (count < removePupilDeltaList.Count)
            {
                if (!RemovePupilsFromOldClass(removePupilDeltaList.GetRange(count, maxListSizeForConnection)))
                {
                    return false;
                }
                count += maxListSizeForConnection;
            }
            count = 0;
            while (count < insertPupilDeltaList.Count)
            {
                if (!MovePupilsIntoNewClass(insertPupilDeltaList.GetRange(count, maxListSizeForConnection)))
                {
                    return false;
                }

                // The mapping follows the join for the same chunk and uses the role-1 mapping of
                // the pupil's file class.
                if (!SetMappingForPupils(insertPupilDeltaList.GetRange(count, maxListSizeForConnection)))
                {
                    return false;
                }

                count += maxListSizeForConnection;
            }

            return true;
        }

        /// <summary>
        /// Handles each teacher delta in two passes: leave the old classes, then join and moderate
        /// the new ones, one chunk of maxListSizeForConnection at a time. A class in both lists is
        /// skipped in both passes, so with the full lists from CheckClassChangeTeacher only the
        /// differences are sent. Example: old {a} and new {a, b} remove nothing, skip a, and join
        /// b.
        /// </summary>
        private bool HandleDeltaForTeachers(List<LusdTeacherDelta> teacherDeltaList)
        {
            foreach (var deltaEntry in teacherDeltaList)
            {
                var oldClassLoginList = deltaEntry.OldClassLogins;
                var newClassLoginList = deltaEntry.NewClassLogins;
                // The teacher is found by the file uid, so a same-name pair must already carry it;
                // StartSync runs MatchTeachers first for that reason.
                var teacherLogin = GetLoginForTeacher(deltaEntry.TeacherEntry.Uid);
                if (oldClassLoginList.Count > 0)
                {
                    var count = 0;
                    while (count < oldClassLoginList.Count)
                    {
                        var removeClassLoginList = GetPartOfList(oldClassLoginList, count, maxListSizeForConnection);
                       
                        //Doppelte Klassen aus verschiedenen Abteilungen
                        foreach( var oldClass in removeClassLoginList )
                        {
                        	// Only the first shared class in a chunk is dropped; break is needed
                        	// because the list is changed inside its own foreach. With chunks of
                        	// one item, that covers the whole chunk.
                        	if (newClassLoginList.Contains(oldClass))
                        	{
                                removeClassLoginList.Remove(oldClass);
                        		break;
                        	}
                        }
                        if (removeClassLoginList.Count > 0 && !RemoveTeachersFromClass(teacherLogin, removeClassLoginList))
                        {
                            return false;
                        }                        
                        count += maxListSizeForConnection;
                    }                    
                }

                if (newClassLoginList.Count > 0)
                {                    
                    var count = 0;
                    
                    while (count < newClassLoginList.Count)
                    {
                        var insertClassLoginList = GetPartOfList(newClassLoginList, count, maxListSizeForConnection);
                    
                    	foreach( var newClass in insertClassLoginList )
                        {
                        	// Same skip for the join pass: a class the teacher keeps is neither
                        	// left nor joined again.
                        	if (oldClassLoginList.Contains(newClass))
                        	{                               
                                //Doppelte Klassen aus verschiedenen Abteilungen
                                insertClassLoginList.Remove(newClass);
                        		break;
                        	}
                        }
                    	if (insertClassLoginList.Count > 0 && !MoveTeachersIntoNewClass(teacherLogin, insertClassLoginList))
                        {
                            return false;
                        }
                        count += maxListSizeForConnection;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Creates the class accounts in one request: add_user with type 19, the class name as full
        /// name, ClassId as uid and an 8-character generated password, recorded for the password
        /// file. The session id is stored before the result is checked. Returns false without a
        /// message when the server refuses, and after an exception.
        /// </summary>
        private bool ImportNewClasses(List<LusdClasses> newClassesList)
        {
            var firstName = string.Empty;
            try
            {
                var importNewClasses = new string[3 + newClassesList.Count][][];
                importNewClasses[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                importNewClasses[1] = DataTypes.SetOptions(string.Empty);
                importNewClasses[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (var i = 0; i < newClassesList.Count; i++)
                {
                    var classEntry = newClassesList[i];
                    importNewClasses[3 + i] = new string[6][];
                    importNewClasses[3 + i][0] = new[] { "method", "add_user" };
                    var loginName = CreateWebweaverUserName(classEntry.ClassName, "-", true);
                    var className = classEntry.ClassName;

                    var password = MainForm.ownPasswordGenerator.GeneratePassword(8);
                    importNewClasses[3 + i][1] = new[] { "user_name", loginName };
                    importNewClasses[3 + i][2] = new[] { "password", password };
                    importNewClasses[3 + i][3] = new[] { "type", "19" };
                    importNewClasses[3 + i][4] = new[] { "fullname", classEntry.ClassName };
                    importNewClasses[3 + i][5] = new[] { "uid", classEntry.ClassId };

                    var newElementPassword = new SynchronizeElementPassword();
                    newElementPassword.FirstName = classEntry.ClassName;
                    // ShowAndSaveNewPasswords finds a class's own entry by comparing LastName with
                    // the class account's full name.
                    newElementPassword.LastName = classEntry.ClassName;
                    newElementPassword.LusdClass.ClassName = string.Empty;
                    newElementPassword.Login = loginName;
                    newElementPassword.Password = password;
                    newElementPassword.RoleId = 19;
                    newElementsPasswordList.Add(newElementPassword);
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable) webServiceCaller.RequestFunctionFromWebServiceResultObject(importNewClasses));
                ConfigurationClass.WebweaverConfiguration.sessionId = (string) webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);

                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                // Adds the new class to the uid index; Add throws for an existing
                                // key, and the inner catch then skips the class dictionary as
                                // well.
                                localWebweaverUserList.Add(newWebWeaverUserEntry.UidIndex, newWebWeaverUserEntry);

                                if (MainForm.WebweaverClassDictionary.ContainsKey(newWebWeaverUserEntry.UidIndex) == false)
                                {
                                    MainForm.WebweaverClassDictionary.Add(newWebWeaverUserEntry.UidIndex, newWebWeaverUserEntry);
                                }                                
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Creates the new accounts in dependency order: role-1 mappings for the new classes (so
        /// new pupils get a mapping id), teachers, pupils, class accounts, then class teachers as
        /// moderators, then pupils into their classes. Moderator and join requests need both logins
        /// to exist, which is why they come last. Stops at the first failed step, except the
        /// mapping step, whose result is not checked.
        /// </summary>
        private bool InsertNewElements(List<LusdTeacher> teacherList, List<LusdPupil> pupilList, List<LusdClasses> classList)
        {
            var count = 0;
            while (count < classList.Count)
            {
                CreateNewMappingsForRole(classList.GetRange(count, maxListSizeForConnection), 1);
                count += maxListSizeForConnection;
            }
            count = 0;
            while (count < teacherList.Count)
            {
                if (!ImportNewTeachers(teacherList.GetRange(count, maxListSizeForConnection)))
                {
                    return false;
                }

                count += maxListSizeForConnection;
            }
            count = 0;
            while (count < pupilList.Count)
            {
                if (!ImportNewPupils(pupilList.GetRange(count, maxListSizeForConnection)))
                {
                    return false;
                }
                count += maxListSizeForConnection;
            }

            count = 0;
            while (count < classList.Count)
            {
                if (!ImportNewClasses(classList.GetRange(count, maxListSizeForConnection)))
                {
                    return false;
                }
                count += maxListSizeForConnection;
            }

            count = 0;
            while (count < teacherList.Count)
            {
                var classTeacherDictionary = new Dictionary<string, LusdTeacher>();
                // Each class the teacher leads in the file becomes one class name to teacher pair;
                // Dictionary.Add accepts each class name only once per chunk.
                foreach (var teacher in teacherList.GetRange(count, maxListSizeForConnection))
                {
                    var classList2 = GetClassesForTeacher(teacher.CombinedName);
                    if (classList2.Count > 0)
                    {
                        foreach (string className in classList2)
                        {
                            classTeacherDictionary.Add(className, teacher);
                        }
                    }
                }

                if (classTeacherDictionary.Count > 0 && !AddClassTeacherAsModeratorToClass(classTeacherDictionary))
                {
                    return false;
                }
                count += maxListSizeForConnection;
            }

            count = 0;
            while (count < pupilList.Count)
            {
                if (!InsertPupilsIntoClasses(pupilList.GetRange(count, maxListSizeForConnection)))
                {
                    return false;
                }
                count += maxListSizeForConnection;
            }
            return true;
        }

        //Standard User by Import
        private bool ImportNewPupils(List<LusdPupil> newPupilsList)
        {
            // Creates pupils with add_user type 1, full name "first last", the file uid and
            // mapping1 set to the mapping of the pupil's class, 0 when it has none. Logins come
            // from CreateWebweaverUserName with bNew true, so a taken login gets a number
            // appended.
            var login = string.Empty;
            try
            {
                var importNewPupils = new string[3 + newPupilsList.Count][][];
                importNewPupils[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                importNewPupils[1] = DataTypes.SetOptions(string.Empty);
                importNewPupils[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (var i = 0; i < newPupilsList.Count; i++)
                {
                    var lusdPupil = newPupilsList[i];
                    importNewPupils[3 + i] = new string[7][];
                    importNewPupils[3 + i][0] = new[] { "method", "add_user" };

                    var pupilLoginName = CreateWebweaverUserName(lusdPupil.FirstName, lusdPupil.LastName, "-", true);
                    var password = MainForm.ownPasswordGenerator.GeneratePassword(8);
                    importNewPupils[3 + i][1] = new[] { "user_name", pupilLoginName };
                    importNewPupils[3 + i][2] = new[] { "password", password };
                    importNewPupils[3 + i][3] = new[] { "type", "1" };
                    importNewPupils[3 + i][4] = new[] { "fullname", lusdPupil.FirstName + " " + lusdPupil.LastName };
                    importNewPupils[3 + i][5] = new[] { "uid", lusdPupil.Uid };

                    var className = lusdPupil.LusdClass.ClassName;
                    var mappingId = GetMappingIdForClassRole(lusdPupil.LusdClass.ClassId, 1);

                    importNewPupils[3 + i][6] = new[] { "mapping1", mappingId.ToString() };
                    var newElementPassword = new SynchronizeElementPassword();
                    newElementPassword.FirstName = lusdPupil.FirstName;
                    newElementPassword.LastName = lusdPupil.LastName;
                    newElementPassword.LusdClass.ClassName = className;
                    newElementPassword.Login = pupilLoginName;
                    newElementPassword.Password = password;
                    newElementPassword.RoleId = 1;
                    newElementsPasswordList.Add(newElementPassword);
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(importNewPupils));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;

                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);

                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                localWebweaverUserList.Add(newWebWeaverUserEntry.UidIndex, newWebWeaverUserEntry);

                                if (MainForm.WebweaverPupilDictionary.ContainsKey(newWebWeaverUserEntry.UidIndex) == false)
                                {
                                    MainForm.WebweaverPupilDictionary.Add(newWebWeaverUserEntry.UidIndex, newWebWeaverUserEntry);
                                }

                                // Only the first returned user is applied; with one pupil per
                                // request that is the one just created.
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;                    
                }
                else
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    // Failure message: resource text followed by the raw error value from the
                    // reply.
                    MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelection.ImportNewPupils.Text") +
                                                        (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"));
                }
            }
            catch (Exception ex)
            {                
                return !retrying && Again(() => ImportNewPupils(newPupilsList));
            }
            return false;
        }

        /// <summary>
        /// Creates teachers with add_user type 0, the file uid and a generated password, without a
        /// mapping. The password entry carries the teacher's first class from GetClassForTeacher,
        /// empty for teachers leading no class; ShowAndSaveNewPasswords lists those at the end.
        /// </summary>
        private bool ImportNewTeachers(List<LusdTeacher> newTeachersList)
        {
            try
            {
                var importNewTeacher = new string[3 + newTeachersList.Count][][];
                importNewTeacher[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                importNewTeacher[1] = DataTypes.SetOptions(string.Empty);
                importNewTeacher[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                for (var i = 0; i < newTeachersList.Count; i++)
                {
                    var lusdTeacher = newTeachersList[i];
                    importNewTeacher[3 + i] = new string[6][];
                    importNewTeacher[3 + i][0] = new[] { "method", "add_user" };
                    var loginName = CreateWebweaverUserName(lusdTeacher.FirstName, lusdTeacher.LastName, "-", true);

                    importNewTeacher[3 + i][1] = new[] { "user_name", loginName };
                    var password = MainForm.ownPasswordGenerator.GeneratePassword(8);
                    importNewTeacher[3 + i][2] = new[] { "password", password };
                    importNewTeacher[3 + i][3] = new[] { "type", "0" };
                    importNewTeacher[3 + i][4] = new[] { "fullname", lusdTeacher.FirstName + " " + lusdTeacher.LastName };
                    importNewTeacher[3 + i][5] = new[] { "uid", lusdTeacher.Uid };

                    var className = GetClassForTeacher(lusdTeacher.CombinedName);
                    var newElementPassword = new SynchronizeElementPassword();
                    newElementPassword.FirstName = lusdTeacher.FirstName;
                    newElementPassword.LastName = lusdTeacher.LastName;
                    newElementPassword.LusdClass.ClassName = className;
                    newElementPassword.Login = loginName;
                    newElementPassword.Password = password;
                    newElementPassword.RoleId = 0;
                    newElementsPasswordList.Add(newElementPassword);
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(importNewTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;

                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);

                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                localWebweaverUserList.Add(newWebWeaverUserEntry.UidIndex, newWebWeaverUserEntry);

                                if (MainForm.WebweaverTeacherDictionary.ContainsKey(newWebWeaverUserEntry.UidIndex) == false)
                                {
                                    MainForm.WebweaverTeacherDictionary.Add(newWebWeaverUserEntry.UidIndex, newWebWeaverUserEntry);
                                }

                                // As for pupils, only the first returned user is applied.
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;
                }
                else
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                        ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {                
                return !retrying && Again(() => ImportNewTeachers(newTeachersList));
            }
            return false;
        }

        /// <summary>
        /// Joins each pupil to its file class in one request: after session and options, a focus on
        /// the class login and a join of the pupil's login, two entries per pupil. Example: 2
        /// pupils give 2 + 2 + 2 = 6 entries. No institution focus is sent, since every pair
        /// focuses its class.
        /// </summary>
        private bool InsertPupilsIntoClasses(List<LusdPupil> pupilList)
        {
            try
            {
                var insertPupils = new string[2 + pupilList.Count + pupilList.Count][][];
                insertPupils[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                insertPupils[1] = DataTypes.SetOptions(string.Empty);
                var count = 2;
                foreach (var lusdPupil in pupilList)
                {
                    var classLogin = GetLoginForClassName(lusdPupil.LusdClass.ClassName);
                    insertPupils[count] = DataTypes.SetFocus("administration", classLogin);    
                
                    // The pupil is found by file uid, so it must already exist on the platform
                    // with that uid.
                    var pupilLogin = GetLoginForPupil(lusdPupil.Uid);
                    insertPupils[count + 1] = DataTypes.JoinUser(pupilLogin);
                    count += 2;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(insertPupils));
                
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                return !retrying && Again(() => InsertPupilsIntoClasses(pupilList));
            }
            return false;
        }

        /// <summary>
        /// Joins each teacher to the first class it leads and sets the rights string built from the
        /// type-19 entry of WebweaverUser.MaxBaseRightsList; three entries per teacher: focus,
        /// join, set user.
        /// </summary>
        private bool InsertTeachersIntoClasses(ArrayList teacherList)
        {
            try
            {
                var insertTeacher = new string[2 + teacherList.Count + teacherList.Count + teacherList.Count][][];
                insertTeacher[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                insertTeacher[1] = DataTypes.SetOptions(string.Empty);
                var count = 2;
                foreach (LusdTeacher lusdTeacher in teacherList)
                {
                    var classIdName = GetClassForTeacher(lusdTeacher.CombinedName);
                    var classLogin = GetLoginForClassName(classIdName);
                    var teacherLogin = GetLoginForTeacher(lusdTeacher.Uid);
                    var strRights = string.Empty;
                    var maxRightsList = new List<string>();
                    // With several type-19 entries the last one wins; with none the rights list
                    // stays empty.
                    foreach (var maxBaseRightsEntry in WebweaverUser.MaxBaseRightsList)
                    {
                        if (maxBaseRightsEntry.type == 19)
                        {
                            maxRightsList = new List<string>(maxBaseRightsEntry.MaxBaseRightsList);
                        }
                    }
                    strRights = StringHandler.BuildRightString(maxRightsList);

                    insertTeacher[count] = DataTypes.SetFocus("administration", classLogin);
                    insertTeacher[count + 1] = DataTypes.JoinUser(teacherLogin);
                    insertTeacher[count + 2] = DataTypes.SetUser(teacherLogin, string.Empty, strRights, null);
                    count += 3;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(insertTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                return !retrying && Again(() => InsertTeachersIntoClasses(teacherList));
            }
            return false;
        }

        /// <summary>
        /// Same as the ArrayList form, but the caller names the class for each teacher, so one
        /// teacher can join several classes.
        /// </summary>
        private bool InsertTeachersIntoClasses(Dictionary<string, LusdTeacher> teacherDictionary)
        {
            try
            {
                var insertTeacher = new string[2 + teacherDictionary.Count + teacherDictionary.Count + teacherDictionary.Count][][];
                insertTeacher[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                insertTeacher[1] = DataTypes.SetOptions(string.Empty);
                var count = 2;
                foreach (var keyValuePair in teacherDictionary)
                {
                    var classLogin = GetLoginForClassName(keyValuePair.Key);
                    var teacherLogin = GetLoginForTeacher(keyValuePair.Value.Uid);
                    var strRights = string.Empty;
                    var maxRightsList = new List<string>();
                    foreach (var maxBaseRightsEntry in WebweaverUser.MaxBaseRightsList)
                    {
                        if (maxBaseRightsEntry.type == 19)
                        {
                            maxRightsList = new List<string>(maxBaseRightsEntry.MaxBaseRightsList);
                        }
                    }
                    strRights = StringHandler.BuildRightString(maxRightsList);

                    insertTeacher[count] = DataTypes.SetFocus("administration", classLogin);
                    insertTeacher[count + 1] = DataTypes.JoinUser(teacherLogin);
                    insertTeacher[count + 2] = DataTypes.SetUser(teacherLogin, string.Empty, strRights, null);
                    count += 3;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(insertTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                return !retrying && Again(() => InsertTeachersIntoClasses(teacherDictionary));
            }
            return false;
        }

        /// <summary>
        /// Joins one teacher to each listed class; with bModeratorRights the rights string is set
        /// as well, giving three entries per class instead of two. Example: 2 classes with rights
        /// give 2 + 3·2 = 8 entries.
        /// </summary>
        private bool InsertTeachersIntoClasses(string teacherLogin, List<string> classLoginList, bool bModeratorRights)
        {
            try
            {
                var insertTeacher = new string[2 + (bModeratorRights ? 3 : 2) * classLoginList.Count][][];
                insertTeacher[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                insertTeacher[1] = DataTypes.SetOptions(string.Empty);
                var count = 2;
                foreach (var classLogin in classLoginList)
                {
                    var strRights = string.Empty;
                    var maxRightsList = new List<string>();
                    foreach (var maxBaseRightsEntry in WebweaverUser.MaxBaseRightsList)
                    {
                        if (maxBaseRightsEntry.type == 19)
                        {
                            maxRightsList = new List<string>(maxBaseRightsEntry.MaxBaseRightsList);
                        }
                    }
                    strRights = StringHandler.BuildRightString(maxRightsList);

                    insertTeacher[count] = DataTypes.SetFocus("administration", classLogin);
                    insertTeacher[count + 1] = DataTypes.JoinUser(teacherLogin);

                    if (bModeratorRights)
                    {
                        insertTeacher[count + 2] = DataTypes.SetUser(teacherLogin, string.Empty, strRights, null);
                    }

                    count += bModeratorRights ? 3 : 2;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(insertTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                //Der Lehrer befindet sich bereits in Klasse %1.
                if (WebweaverErrorMessages.GetErrorMessage(((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))).Contains("Errorcode 005"))
                {
                    // Already being a member counts as success, so a repeated join does not fail
                    // the step.
                    return true;
                }
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                return !retrying && Again(() => InsertTeachersIntoClasses(teacherLogin, classLoginList, bModeratorRights));
            }
            return false;
        }

        /// <summary>
        /// True when the value's string form parses as a double under the invariant culture with
        /// NumberStyles.Any. Null becomes an empty string through Convert.ToString and gives false.
        /// Example: "12.5" gives true, "abc" false.
        /// </summary>
        private bool IsNumeric(object expression)
        {
            var number = 0.0;
            return double.TryParse(Convert.ToString(expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out number);
        }

        /// <summary>
        /// Gives each confirmed pupil pair the file's uid. A pupil showing the localized no-mapping
        /// text first gets the Type 1 mapping whose lowercased name equals the class id; for that
        /// the mapping list is reloaded once up front. Stops at the first failed uid change.
        /// </summary>
        private bool MatchPupils(Dictionary<WebweaverUser, LusdPupil> pupilMatchingDictionary)
        {
            WebweaverUser.GetMappingList();
            foreach (var pupilMatchKeyPair in pupilMatchingDictionary)
            {
                var newWebweaverUser  = pupilMatchKeyPair.Key;
                var lusdPupil = pupilMatchKeyPair.Value;

                if (newWebweaverUser.MappingA == WebweaverResources.GetString("Admin.NoMapping.Text"))
                {
                    foreach (var mappingEntry in WebweaverUser.MappingList.Values)
                    {
                        // No break: with several matching mappings the last one is used.
                        if (mappingEntry.Type == 1 && mappingEntry.Name.ToLower() == lusdPupil.LusdClass.ClassId)
                        {
                            newWebweaverUser.MappingA = mappingEntry.Name;
                            newWebweaverUser.MappingANumber = newWebweaverUser.GetMappingNumber(
                                newWebweaverUser.MappingA, newWebweaverUser.RoleNumber,
                                1);
                        }
                    }
                }
                if (!ChangeUidForPupil(newWebweaverUser, lusdPupil))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gives each confirmed teacher pair the uid LusdTeacher.GenerateID builds from first and
        /// last name. A pair is skipped when the configured username contains both of the file
        /// teacher's names in lower case, so that account keeps its uid. Stops at the first
        /// failure.
        /// </summary>
        private bool MatchTeachers(Dictionary<WebweaverUser, LusdTeacher> teacherMatchingDictionary)
        {
            foreach (var teacherMatchKeyPair in teacherMatchingDictionary)
            {
                var lusdTeacher = teacherMatchKeyPair.Value;
                if (!(ConfigurationClass.WebweaverConfiguration.username.Contains(lusdTeacher.FirstName.ToLower())
                        && ConfigurationClass.WebweaverConfiguration.username.Contains(lusdTeacher.LastName.ToLower())))
                {
                    if (!ChangeUidForTeacher(teacherMatchKeyPair.Key, LusdTeacher.GenerateID(lusdTeacher.FirstName, lusdTeacher.LastName)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Collects the pupils of the deltas and joins them to their file classes; the deltas'
        /// NewClassLogin is not used for the join.
        /// </summary>
        private bool MovePupilsIntoNewClass(List<LusdPupilDelta> pupilDeltaList)
        {
            var pupilList = new List<LusdPupil>();
            foreach (var pupilDelta in pupilDeltaList)
            {
                pupilList.Add(pupilDelta.PupilEntry);
            }
            return InsertPupilsIntoClasses(pupilList);
        }

        /// <summary>
        /// Builds class name to teacher pairs from the deltas' NewClassLogin through
        /// GetClassNameForLogin, then sends them as one moderator request.
        /// </summary>
        private bool MoveTeachersIntoNewClass(ArrayList teacherDeltaList)
        {
            var classTeacherDictionary = new Dictionary<string, LusdTeacher>();
            foreach (LusdTeacherDelta teacherDelta in teacherDeltaList)
            {
                classTeacherDictionary.Add(GetClassNameForLogin(teacherDelta.NewClassLogin), teacherDelta.TeacherEntry);
            }
            return AddClassTeacherAsModeratorToClass(classTeacherDictionary);
        }

        /// <summary>
        /// Forwards to the single-teacher moderator request, which also joins the teacher where
        /// needed.
        /// </summary>
        private bool MoveTeachersIntoNewClass(string teacherLogin, List<string> classLoginList)
        {
            return AddClassTeacherAsModeratorToClass(teacherLogin, classLoginList);
        }

        /// <summary>
        /// Removes pupils from their old classes in one request: for each pupil found by uid, a
        /// focus on OldClassLogin and a leave. Pupils without a platform login are not sent.
        /// </summary>
        private bool RemovePupilsFromOldClass(List<LusdPupilDelta> pupilDeltaList)
        {
            try
            {
                var removePupils = new string[3 + pupilDeltaList.Count * 2][][];
                removePupils[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                removePupils[1] = DataTypes.SetOptions(string.Empty);
                removePupils[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                var count = 3;
                foreach (LusdPupilDelta pupilEntry in pupilDeltaList)
                {
                    var pupilLogin = GetLoginForPupil(pupilEntry.PupilEntry.Uid);
                    if (!string.IsNullOrEmpty(pupilLogin))
                    {
                        removePupils[count] = DataTypes.SetFocus("administration", pupilEntry.OldClassLogin);
                        removePupils[count + 1] = DataTypes.LeaveUser(pupilLogin);
                        count += 2;
                    }
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(removePupils));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    return true;
                }
                else
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                        ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                return !retrying && Again(() => RemovePupilsFromOldClass(pupilDeltaList));
            }
            return false;
        }

        /// <summary>
        /// For each delta: sets the moderator of the old class, then focuses it and makes the
        /// teacher leave. The moderator sent is the class's current one, or empty when the leaving
        /// teacher is the moderator or the class has none. Only returned class accounts (RoleNumber
        /// 19) are refreshed locally.
        /// </summary>
        private bool RemoveTeachersFromOldClass(List<LusdTeacherDelta> teacherDeltaList)
        {
            try
            {
                var removeTeacher = new string[3 + teacherDeltaList.Count * 3][][];
                removeTeacher[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                removeTeacher[1] = MideTec.DataTypes.SetOptions(string.Empty);
                removeTeacher[2] = MideTec.DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                var count = 3;
                foreach (LusdTeacherDelta teacherDelta in teacherDeltaList)
                {
                    var teacherLogin = GetLoginForTeacher(teacherDelta.TeacherEntry.Uid);
                    var strModerator = string.Empty;
                    foreach (var webweaverUser in MainForm.WebweaverUserList)
                    {
                        if (webweaverUser.Login == teacherDelta.OldClassLogin)
                        {
                            // Example: class moderator "t1" and leaving teacher "t2" keep "t1";
                            // leaving teacher "t1" sends an empty moderator.
                            if (webweaverUser.Moderator != teacherLogin)
                            {
                                strModerator = webweaverUser.Moderator;
                            }
                            if (string.IsNullOrEmpty(webweaverUser.Moderator))
                            {
                                strModerator = string.Empty;
                            }
                        }
                    }
                    // Three entries per delta, matching the array size of 3 + 3·count.
                    removeTeacher[count] = MideTec.DataTypes.SetUser(teacherDelta.OldClassLogin, string.Empty, string.Empty, strModerator);
                    removeTeacher[count + 1] = MideTec.DataTypes.SetFocus("administration", teacherDelta.OldClassLogin);
                    removeTeacher[count + 2] = MideTec.DataTypes.LeaveUser(teacherLogin);
                    count += 3;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(removeTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);

                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);
                                if (newWebWeaverUserEntry.RoleNumber == 19)
                                {
                                    var memberIndex = -1;
                                    foreach (var user in MainForm.WebweaverUserList)
                                    {
                                        if (user.Login == newWebWeaverUserEntry.Login)
                                        {
                                            memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                            break;
                                        }
                                    }

                                    if (memberIndex >= 0)
                                    {
                                        MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                        MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                        localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                        MainForm.WebweaverClassDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;
                }
                else
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                        ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                return !retrying && Again(() => RemoveTeachersFromOldClass(teacherDeltaList));
            }
            return false;
        }

        /// <summary>
        /// Same three-entry pattern as RemoveTeachersFromOldClass, for one teacher and a list of
        /// class logins.
        /// </summary>
        private bool RemoveTeachersFromClass(string teacherLogin, List<string> leftClassLoginList)
        {
            try
            {
                var removeTeacher = new string[3 + leftClassLoginList.Count * 3][][];
                removeTeacher[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                removeTeacher[1] = MideTec.DataTypes.SetOptions(string.Empty);
                removeTeacher[2] = MideTec.DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                var count = 3;
                foreach (var classLogin in leftClassLoginList)
                {
                    var strModerator = string.Empty;
                    foreach (var webweaverUser in MainForm.WebweaverClassDictionary.Values)
                    {
                        // The stored login is lowercased and classLogin is compared as given; when
                        // no class matches, an empty moderator is sent.
                        if (webweaverUser.Login.ToLower() == classLogin)
                        {
                            if (webweaverUser.Moderator != teacherLogin)
                            {
                                strModerator = webweaverUser.Moderator;
                            }
                            if (string.IsNullOrEmpty(webweaverUser.Moderator))
                            {
                                strModerator = string.Empty;
                            }
                            break;
                        }
                    }

                    removeTeacher[count] = MideTec.DataTypes.SetUser(classLogin, string.Empty, string.Empty, strModerator);
                    removeTeacher[count + 1] = MideTec.DataTypes.SetFocus("administration", classLogin);
                    removeTeacher[count + 2] = MideTec.DataTypes.LeaveUser(teacherLogin);
                    count += 3;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(removeTeacher));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);

                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);
                                if (newWebWeaverUserEntry.RoleNumber == 19)
                                {
                                    var memberIndex = -1;
                                    foreach (var user in MainForm.WebweaverUserList)
                                    {
                                        if (user.Login == newWebWeaverUserEntry.Login)
                                        {
                                            memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                            break;
                                        }
                                    }
                                    if (memberIndex >= 0)
                                    {
                                        MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                        MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                        localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                        MainForm.WebweaverTeacherDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;
                }
                else
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                        ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                return !retrying && Again(() => RemoveTeachersFromClass(teacherLogin, leftClassLoginList));
            }
            return false;
        }

        /// <summary>
        /// Sets mapping1 to 0 for the teacher of each delta, in one request.
        /// </summary>
        private bool ResetMappingForTeachers(ArrayList teacherDeltaList)
        {
            try
            {
                var resetMappingTeachers = new string[3 + teacherDeltaList.Count][][];
                resetMappingTeachers[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                resetMappingTeachers[1] = MideTec.DataTypes.SetOptions(string.Empty);
                resetMappingTeachers[2] = MideTec.DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                var count = 3;
                foreach (LusdTeacherDelta teacher in teacherDeltaList)
                {
                    var teacherLogin = GetLoginForTeacher(teacher.TeacherEntry.Uid);
                    var classIdName = GetClassForTeacher(teacher.TeacherEntry.CombinedName);

                    resetMappingTeachers[count] = new string[3][];
                    resetMappingTeachers[count][0] = new[] { "method", "set_user" };
                    resetMappingTeachers[count][1] = new[] { "login", teacherLogin };
                    resetMappingTeachers[count][2] = new[] { "mapping1", 0.ToString() };
                    count++;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(resetMappingTeachers));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                var memberIndex = -1;
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                        break;
                                    }
                                }
                                if (memberIndex >= 0)
                                {
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                    localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    MainForm.WebweaverTeacherDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;
                }
                MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                    ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                return !retrying && Again(() => ResetMappingForTeachers(teacherDeltaList));
            }
            return false;
        }

        /// <summary>
        /// Lets the user pick the additional file; the chosen folder and filter become the starting
        /// point for all three pickers.
        /// </summary>
        private void SelectAdditionalMemberFilePathButton_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.OpenFileFormat.Text");
            dialog.FilterIndex = memberFileFilterIndex;
            dialog.InitialDirectory = string.IsNullOrEmpty(memberFilePath) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : memberFilePath;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                AdditionalMemberFilePathTextBox.Text = dialog.FileName;
                // The folder is the path up to, but not including, the last directory separator.
                memberFilePath = AdditionalMemberFilePathTextBox.Text.Substring(0, AdditionalMemberFilePathTextBox.Text.LastIndexOf(Path.DirectorySeparatorChar));
                memberFileFilterIndex = dialog.FilterIndex;
            }
        }

        /// <summary>
        /// Pupil file picker; shares folder and filter with the other two pickers.
        /// </summary>
        private void SelectPupilsFilePathButtonClick(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.OpenPupilFileFormat.Text");
            dialog.FilterIndex = memberFileFilterIndex;
            dialog.InitialDirectory = string.IsNullOrEmpty(memberFilePath) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : memberFilePath;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                PupilsFilePathTextBox.Text = dialog.FileName;
                memberFilePath = PupilsFilePathTextBox.Text.Substring(0, PupilsFilePathTextBox.Text.LastIndexOf(Path.DirectorySeparatorChar));
                memberFileFilterIndex = dialog.FilterIndex;
            }
        }

        /// <summary>
        /// Teacher file picker; shares folder and filter with the other two pickers.
        /// </summary>
        private void SelectTeacherFilePathButtonClick(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.OpenTeacherFileFormat.Text");
            dialog.FilterIndex = memberFileFilterIndex;
            dialog.InitialDirectory = string.IsNullOrEmpty(memberFilePath) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : memberFilePath;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                TeacherFilePathTextBox.Text = dialog.FileName;
                memberFilePath = TeacherFilePathTextBox.Text.Substring(0, TeacherFilePathTextBox.Text.LastIndexOf(Path.DirectorySeparatorChar));
                memberFileFilterIndex = dialog.FilterIndex;
            }
        }

        /// <summary>
        /// Sets each delta pupil's mapping1 to the role-1 mapping of its file class, 0 when none
        /// exists, in one request.
        /// </summary>
        private bool SetMappingForPupils(List<LusdPupilDelta> pupilDeltaList)
        {
            try
            {
                var setMappingPupils = new string[3 + pupilDeltaList.Count][][];
                setMappingPupils[0] = DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                setMappingPupils[1] = DataTypes.SetOptions(string.Empty);
                setMappingPupils[2] = DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                var count = 3;
                foreach (var pupilDelta in pupilDeltaList)
                {
                    setMappingPupils[count] = new string[3][];
                    setMappingPupils[count][0] = new[] { "method", "set_user" };
                    setMappingPupils[count][1] = new[] { "login", GetLoginForPupil(pupilDelta.PupilEntry.Uid) };
                    var mappingId = GetMappingIdForClassRole(pupilDelta.PupilEntry.LusdClass.ClassId, 1);
                    setMappingPupils[count][2] = new[] { "mapping1", mappingId.ToString() };

                    count++;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(setMappingPupils));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                var memberIndex = -1;
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        // This refresh puts the new object at the end of the list
                                        // and updates WebweaverUserDictionary itself instead of
                                        // calling MainForm.AddWebweaverUser.
                                        memberIndex = MainForm.WebweaverUserList.LastIndexOf(user);
                                        break;
                                    }
                                }

                                if (memberIndex >= 0)
                                {
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.WebweaverUserList.Add(newWebWeaverUserEntry);
                                    MainForm.WebweaverUserDictionary[newWebWeaverUserEntry.Login] = newWebWeaverUserEntry;
                                    localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    MainForm.WebweaverPupilDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;
                }
                else
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                        ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {                
                return !retrying && Again(() => SetMappingForPupils(pupilDeltaList));
            }
            return false;
        }

        /// <summary>
        /// Sets each teacher's mapping1 to the role-0 mapping named after the first class it leads
        /// in the file; 0 when it leads none or no such mapping exists.
        /// </summary>
        private bool SetMappingForTeachers(List<LusdTeacherDelta> teacherDeltaList)
        {
            try
            {
                var setMappingTeachers = new string[3 + teacherDeltaList.Count][][];
                setMappingTeachers[0] = MideTec.DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId);
                setMappingTeachers[1] = MideTec.DataTypes.SetOptions(string.Empty);
                setMappingTeachers[2] = MideTec.DataTypes.SetFocus("administration", Plugin.PluginClass.Institution);
                var count = 3;
                foreach (LusdTeacherDelta teacher in teacherDeltaList)
                {
                    var classIdName = GetClassForTeacher(teacher.TeacherEntry.CombinedName);
                    setMappingTeachers[count] = new string[3][];
                    setMappingTeachers[count][0] = new[] { "method", "set_user" };
                    setMappingTeachers[count][1] = new[] { "login", GetLoginForTeacher(teacher.TeacherEntry.Uid) };
                    var mappingId = GetMappingIdForClassRole(classIdName.ToLower().Trim(), 0);
                    setMappingTeachers[count][2] = new[] { "mapping1", mappingId.ToString() };

                    count++;
                }

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(setMappingTeachers));
                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    string strUserResponse = null;
                    for (var i = 0; i < webWeaverWebServiceResponse.GetNumberOfReturnedParameters(); i++)
                    {
                        try
                        {
                            if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("user_" + i).GetType() == typeof(Hashtable))
                            {
                                strUserResponse = "user_" + i;
                                var replyUser = (Hashtable)webWeaverWebServiceResponse.GetParameterValueFromHashTable(strUserResponse);
                                var newWebWeaverUserEntry = new WebweaverUser(replyUser);

                                var memberIndex = -1;
                                foreach (var user in MainForm.WebweaverUserList)
                                {
                                    if (user.Login == newWebWeaverUserEntry.Login)
                                    {
                                        memberIndex = MainForm.WebweaverUserList.IndexOf(user);
                                        break;
                                    }
                                }
                                if (memberIndex >= 0)
                                {
                                    MainForm.WebweaverUserList.RemoveAt(memberIndex);
                                    MainForm.AddWebweaverUser(newWebWeaverUserEntry);
                                    localWebweaverUserList[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                    MainForm.WebweaverTeacherDictionary[newWebWeaverUserEntry.UidIndex] = newWebWeaverUserEntry;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    return true;
                }
                else
                {
                    MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                        ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.Error.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                return !retrying && Again(() => SetMappingForTeachers(teacherDeltaList));
            }
            return false;
        }

        /// <summary>
        /// Builds a text listing every account created in this run with its login and password,
        /// grouped by class: a separator with the class account line, the class teacher line, then
        /// the class's new pupils sorted; new teachers without a class follow, sorted. The user is
        /// asked to save it. Cancelling the save dialog and then choosing Cancel in the question
        /// starts again with secondRound true, which skips the first notice.
        /// </summary>
        private void ShowAndSaveNewPasswords(bool secondRound)
        {
            var fileContent = string.Empty;
            var classList = new List<WebweaverUser>();
            foreach (var webweaverUser in MainForm.WebweaverUserList)
            {
                if (webweaverUser.RoleNumber == 19)
                {
                    classList.Add(webweaverUser);
                }
            }
            // ClassListSortComparer decides the order of the class blocks.
            classList.Sort(new ClassListSortComparer());

            foreach (var classEntry in classList)
            {
                var emptyClass = false;
                var classNameHeader = string.Empty;
                var elementNames = string.Empty;
                var moderatorNames = string.Empty;
                var pupilNameFinalList = new List<string>();

                foreach (var element in newElementsPasswordList)
                {
                    // A pupil belongs to a class block when its class id equals the class
                    // account's full name, lowercased and trimmed.
                    if (element.RoleId == 1 && element.LusdClass.ClassId == classEntry.FullName.ToLower().Trim())
                    {
                        classNameHeader = "    " + element.LastName + ", " + element.FirstName
                                            + "    " + WebweaverResources.GetString("LoginLabel.Text") + ": " + element.Login.ToLower() + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"))
                                            + "    " + WebweaverResources.GetString("PasswordColumn.Text") + ": " + element.Password + Environment.NewLine;
                        pupilNameFinalList.Add(classNameHeader);
                    }

                    // One teacher line per class is kept; a later matching teacher overwrites an
                    // earlier one.
                    if (element.RoleId == 0 && element.LusdClass.ClassId == classEntry.FullName.ToLower().Trim())
                    {
                        elementNames = "    " + WebweaverResources.GetString("Admin.RoleId0.Text") + " " + element.LastName + ", " + element.FirstName
                                                    + "     " + WebweaverResources.GetString("LoginLabel.Text") + ": " + element.Login.ToLower() + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"))
                                            + "    " + WebweaverResources.GetString("PasswordColumn.Text") + ": " + element.Password + Environment.NewLine + Environment.NewLine;
                    }

                    // The class account's own entry is found through LastName, which
                    // ImportNewClasses sets to the class name.
                    if (element.RoleId == 19 && element.LastName.ToLower() == classEntry.FullName.ToLower())
                    {
                        moderatorNames = "==========================================================================================" + Environment.NewLine;
                        moderatorNames += WebweaverResources.GetString("Admin.RoleId19.Text") + ": " + element.LastName + "        "
                                                    + WebweaverResources.GetString("LoginLabel.Text") + ": " + element.Login.ToLower() + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"))
                                                    + "    " + WebweaverResources.GetString("PasswordColumn.Text") + ": " + element.Password + Environment.NewLine + Environment.NewLine;
                    }
                }
                // An existing class without a new class entry gets a header with its name and
                // login only.
                if (string.IsNullOrEmpty(moderatorNames))
                {
                    moderatorNames = "================================================================================================" + Environment.NewLine;
                    moderatorNames += WebweaverResources.GetString("Admin.RoleId19.Text") + ": " + classEntry.FullName + "        "
                                                                        + WebweaverResources.GetString("LoginLabel.Text") + ": " + classEntry.Login + Environment.NewLine + Environment.NewLine;
                    emptyClass = true;
                }

                pupilNameFinalList.Sort();
                // A block is written unless it belongs to an existing class without new pupils; a
                // new class with nothing else still gets its block.
                if (emptyClass == false || pupilNameFinalList.Count != 0)
                {
                    fileContent += moderatorNames + elementNames;
                    foreach (var pupilName in pupilNameFinalList)
                    {
                        fileContent += pupilName;
                    }
                    fileContent += Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                }
            }

            var adminNameFinalList = new List<string>();
            foreach (var element in newElementsPasswordList)
            {
                // Teachers whose entry has no class name, that is, teachers for whom
                // GetClassForTeacher found no class in ImportNewTeachers.
                if (string.IsNullOrEmpty(element.LusdClass.ClassName) && element.RoleId == 0)
                {
                    var teacherName = element.LastName + ", " + element.FirstName + "    " + WebweaverResources.GetString("LoginLabel.Text") + ": "
                                            + element.Login.ToLower() + Plugin.PluginClass.Institution.Substring(Plugin.PluginClass.Institution.IndexOf("@"))
                                            + "    " + WebweaverResources.GetString("PasswordColumn.Text") + ": " + element.Password + Environment.NewLine;
                    adminNameFinalList.Add(teacherName);
                }
            }
            adminNameFinalList.Sort();
            foreach (var adminName in adminNameFinalList)
            {
                fileContent += adminName;
            }

            // An empty text means nothing new was created, and no dialog is shown.
            if (fileContent != string.Empty)
            {
                if (secondRound == false)
                {
                    var resultPasswordInformation = MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SavePasswordFile.Text"),
                                            WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.SavePasswordFile.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                var fileDialog = new SaveFileDialog();
                fileDialog.DefaultExt = "txt";
                fileDialog.Filter = "Text (*.txt)|*.txt";
                fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (fileDialog.ShowDialog(Parent) == DialogResult.OK)
                {
                    try
                    {
                        // The text is trimmed, so leading and trailing blank lines are dropped
                        // from the file.
                        File.WriteAllText(fileDialog.FileName, fileContent.Trim());
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.PasswordSaveError.Text"),
                                        WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.PasswordSaveError.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // OK ends without saving; Cancel shows the save dialog again through the
                    // recursive call.
                    var saveChoice = MessageBox.Show(WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.PasswordAbortQuestion.Text"),
                                        WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.PasswordAbortQuestion.Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (saveChoice == DialogResult.OK)
                    {
                        return;
                    }
                    else
                    {
                        ShowAndSaveNewPasswords(true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the sync worker thread. Confirmed same-name pairs get the file uids first,
        /// because the later steps find platform users by uid through GetLoginForTeacher and
        /// GetLoginForPupil. After that come new users and classes, then class moves, then
        /// deletions. Deletions use the lists ticked in the delete dialog. The first step that fails
        /// ends the run.
        /// </summary>
        private void StartSync()
        {
            // Same-name pairs are matched whenever there are any, regardless of the three flags.
            if (sameNameTeacherDictionary.Count > 0 || sameNamePupilDictionary.Count > 0)
            {
                PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.TeachersAndPupilsWillBeConnected.Text");
                if (sameNameTeacherDictionary.Count > 0)
                {
                    // Teachers are matched first; pupils only if that succeeded.
                    syncSucceeded = MatchTeachers(sameNameTeacherDictionary);
                }
                if (syncSucceeded && sameNamePupilDictionary.Count > 0)
                {
                    syncSucceeded = MatchPupils(sameNamePupilDictionary);
                }
            }
            
            // Creation runs before moves and deletions; if it fails, both are skipped.
            if (syncSucceeded && handleNewElementsAllowed)
            {
                PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.NewTeachersAndPupilsAndMappingsAreInserted.Text");
                syncSucceeded = InsertNewElements(newTeacherList, newPupilList, newClassList);
            }

            // Teacher moves come before pupil moves; a failed teacher move skips the pupil moves.
            if (syncSucceeded && handleDeltaElementsAllowed)
            {
                if (deltaTeacherList.Count > 0)
                {
                    PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.TeachersMovedIntoNewClasses.Text");
                    syncSucceeded = HandleDeltaForTeachers(deltaTeacherList);
                }

                if (syncSucceeded && deltaPupilList.Count > 0)
                {
                    PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.PupilMovedIntoNewClasses.Text");
                    syncSucceeded = HandleDeltaForPupils(deltaPupilList);
                }
            }

            if (syncSucceeded && handleDeleteElementsAllowed)
            {
				if (deleteTeacherList.Count > 0)
                {
                    PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.TeachersAreDeleted.Text");
                    // The guard counts deleteTeacherList, while the request uses
                    // selectedTeacherList from the delete dialog; an empty selection sends no
                    // request and returns true.
                    syncSucceeded = HandleDeleteForMembers(selectedTeacherList);
                }
                if (syncSucceeded && deletePupilList.Count > 0)
                {
                    PluginClass.GetAdminForm().MainStatusBar.Text = WebweaverResources.GetString("Admin.LusdSynchronizeSelectionForm.PupilsAreDeleted.Text");
                    syncSucceeded = HandleDeleteForMembers(selectedPupilList);
                }
            }

            // Cursor and status are reset through PluginClass helpers from this worker thread.
            PluginClass.SetAdminFormCursor(Cursors.Default);
            PluginClass.SetNumberOfMembersLabel(WebweaverResources.GetString("Admin.Ready.Text"));
        }

        /// <summary>
        /// Runs request once with retrying set and clears the flag afterwards, also when request
        /// throws. The callers' catch blocks test retrying first: the first failure calls Again,
        /// and a failure inside it finds retrying true and returns false. Example: two exceptions
        /// in a row give false; one exception and then success give the second call's result. Every
        /// call made while the flag is set, nested ones included, gets no retry of its own.
        /// </summary>
        private T Again<T>(Func<T> request)
        {
            retrying = true;
            try
            {
                return request();
            }
            finally
            {
                retrying = false;
            }
        }

        /// <summary>
        /// Worker-thread entry; StartSync stores its outcome in syncSucceeded, which OKButtonClick
        /// reads after the progress form has ended.
        /// </summary>
        private void SyncBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            StartSync();
        }

        private void SyncBackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Ending the form ends the modal ShowDialog in OKButtonClick (result first, as above).
            synchronizeProgressForm.DialogResult = DialogResult.OK;
            synchronizeProgressForm.Hide();
            Application.DoEvents();
        }

        /// <summary>
        /// Shows the expected layout of the teacher file; no field of this form changes.
        /// </summary>
        private void TeacherFormatButtonClick(object sender, EventArgs e)
        {
            var dialog = new LusdSynchronizeTeacherFileFormat();
            dialog.ShowDialog();
        }
        #endregion
        #endregion

        #region Select Teacher
        /// <summary>
        /// Returns the members of a class as Hashtables; the callers read their "login" and "type"
        /// keys. A "RETRY" result resends the same request once, and "RESUME" resends it from the
        /// offset the server returns. Returns null after an error, any other failed result (also a
        /// second RETRY), or an exception.
        /// </summary>
        public List<Hashtable> GetClassMemberList(int offset, string strClassLogin)
        {
            // Stays null unless the server reports success, so each failed branch below returns
            // null.
            List<Hashtable> requestList = null;
            try
            {
                // Unlike the other requests, the focus is the class login itself, so GetUsers
                // lists that class's members starting at offset.
                string[][][] requestParams =
                {
					DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId),
					DataTypes.SetOptions(string.Empty),
					DataTypes.SetFocus("administration", strClassLogin),
					DataTypes.GetUsers(null, offset.ToString(), null, false)
                };

                var webServiceCaller = new PriveTix.WebServiceCaller();
                var webWeaverWebServiceResponse = new PriveTix.HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(requestParams));

                if (webWeaverWebServiceResponse.GetParameterBoolFromHashTable("result") == true)
                {
                    ConfigurationClass.WebweaverConfiguration.sessionId = (string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("session_id");
                    // users holds an ArrayList of Hashtables; Cast throws for an element of
                    // another type, and the catch then returns null.
                    requestList = ((ArrayList)webWeaverWebServiceResponse.GetParameterValueFromHashTable("users")).Cast<Hashtable>().ToList();
                }
                else
                {
                    // Only one RETRY per outer call: while retrying is set, a second RETRY falls
                    // through and the method returns null.
                    if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("result").ToString() == "RETRY" && !retrying)
                    {
                        return Again(() => GetClassMemberList(offset, strClassLogin));
                    }
                    if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("result").ToString() == "RESUME")
                    {
                        // RESUME restarts at the offset the server returns; the result is whatever
                        // that resumed call returns.
                        return GetClassMemberList(Convert.ToInt32(webWeaverWebServiceResponse.GetParameterValueFromHashTable("offset")), strClassLogin);
                    }
                    // ERROR and FATAL show the server's message; any other failed result returns
                    // null without a message.
                    if (webWeaverWebServiceResponse.GetParameterValueFromHashTable("result").ToString() == "ERROR" || webWeaverWebServiceResponse.GetParameterValueFromHashTable("result").ToString() == "FATAL")
                    {
                        MessageBox.Show(WebweaverErrorMessages.GetErrorMessage(
                            ((string)webWeaverWebServiceResponse.GetParameterValueFromHashTable("error"))), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                return requestList;
            }
            catch (Exception ex)
            {
                // Any exception shows the generic connection message and returns null, so callers
                // must test for null.
                MessageBox.Show(WebweaverResources.GetString("Admin.ConnectionFailure.Text"), WebweaverResources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        #endregion
    }
}
