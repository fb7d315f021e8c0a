#define DEBUG
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Panel;
using MideTec;
using Label = System.Windows.Forms.Label;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Plugin
{
    /// <summary>
    /// All settings and controls are static, so every instance of the plugin shares them; only the
    /// ID and the two icon images belong to an instance.
    /// </summary>
    public class PluginClass : IPlugin
    {
        /// <summary>
        /// Set to true by StartPlugin only after the form has been shown, refreshed and set up
        /// without an exception, and set to false at the end of StopPlugin; PluginStatus reads and
        /// writes it.
        /// </summary>
        public static bool PluginState = false;

//      Webweaver-Modul included methods
#region Module methods
        public static bool ActivationStatusAtStart { get; set; }

        /// <summary>
        /// Starts as true when there is no settings file; ReadSettings overwrites it from
        /// ModuleActivated, SaveSettings from the checkbox, and the IsActivated setter directly.
        /// </summary>
        private static bool activated = true;
        /// <summary>
        /// The backing fields start as true, which is what holds when Panel_module.xml is missing
        /// or lacks the matching element.
        /// </summary>
        private static bool alwaysEnterFileDescriptionBeforeUpload = true;
        public static bool AlwaysEnterFileDescriptionBeforeUpload
        {
            get { return alwaysEnterFileDescriptionBeforeUpload; }
            set { alwaysEnterFileDescriptionBeforeUpload = value; }
        }

        private static bool alwaysAskBeforeAutomaticUploadAfterChange = true;
        public static bool AlwaysAskBeforeAutomaticUploadAfterChange
        {
            get { return alwaysAskBeforeAutomaticUploadAfterChange; }
            set { alwaysAskBeforeAutomaticUploadAfterChange = value; }
        }

        /// <summary>
        /// When true, the constructor and InitPlugin skip icon loading, so PluginImageNormal and
        /// PluginImageHover keep whatever they held, null for a new instance.
        /// </summary>
        public static bool IconLoaded { get; set; }

        /// <summary>
        /// The settings checkbox shows the inverse of this value: a checked box means
        /// OnlyDeleteCleanFolders is false.
        /// </summary>
        private static bool onlyDeleteCleanFolders = true;
        public static bool OnlyDeleteCleanFolders
        {
            get { return onlyDeleteCleanFolders; }
            set { onlyDeleteCleanFolders = value; }
        }

        /// <summary>
        /// Read from SynchronizeOwnTempPath only while UseStandardTempPath is false during
        /// ReadSettings; in StopPlugin a true value writes the synchronize list instead of deleting
        /// temporary files.
        /// </summary>
        public static bool SynchronizeOwnPanelTempPath { get; set; }
        
        /// <summary>
        /// SaveSettings always sets this to true before writing, so a saved file names the standard
        /// temp path and carries no OwnTempPath element.
        /// </summary>
        private static bool useStandardTempPath = true;
        public static bool UseStandardTempPath
        {
            get { return useStandardTempPath; }
            set { useStandardTempPath = value; }
        }

//      Webweaver-Modul specific methods
        private delegate MainForm GetPanelFormCallBack();
        /// <summary>
        /// Holds the single panel window: StartPlugin creates it when null and reuses it otherwise,
        /// StopPlugin only hides it, and LogoffPlugin disposes it and sets it back to null.
        /// </summary>
        public static MainForm PanelForm = null;

        // Delegate for multithreaded control access.
        private delegate void PanelFormRefreshCallBack();
        /// <summary>
        /// Each delegate has the signature of the helper it wraps, so a helper can pass itself to
        /// Invoke and run again on the form's thread.
        /// </summary>
        private delegate void SetPanelFormCursorCallBack(Cursor cursor);
        private delegate void SetPanelFormMainProgressBarValueCallBack(int i);

        /// <summary>
        /// The initial value is replaced by the localized resource text in both the constructor and
        /// InitPlugin; SaveSettings writes the current value into the PluginName element.
        /// </summary>
        private static string NameOfPlugin = "Tafelbild";
      
        /// <summary>
        /// Off the UI thread the method calls itself through Invoke; that second call runs on the
        /// form's thread, sees InvokeRequired as false and returns the field, which Invoke hands
        /// back, so both paths yield the same reference.
        /// </summary>
        public static MainForm GetPanelForm()
        {
            if (PanelForm.InvokeRequired)
            {
                // It's on a different thread, so use Invoke.
                var c = new GetPanelFormCallBack(GetPanelForm);
                return (MainForm) PanelForm.Invoke(c, null);
            }

            // It's on the same thread, no need for Invoke
            return PanelForm;
        }

        /// <summary>
        /// Invoke is synchronous, so a worker thread calling this waits until Refresh has finished
        /// on the form's thread.
        /// </summary>
        public static void FileStorageFormRefresh()
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (PanelForm.InvokeRequired)
            {
                // It's on a different thread, so use Invoke.
                var c = new PanelFormRefreshCallBack(FileStorageFormRefresh);
                PanelForm.Invoke(c, null);
            }
            else
            {
                PanelForm.Refresh();
            }
        }

        /// <summary>
        /// The cursor is packed into the Invoke argument array and arrives as the parameter of the
        /// re-entered call, which then assigns it on the form's thread.
        /// </summary>
        public static void SetPanelFormCursor(Cursor cursor)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (PanelForm.InvokeRequired)
            {
                // It's on a different thread, so use Invoke.
                var c = new SetPanelFormCursorCallBack(SetPanelFormCursor);
                PanelForm.Invoke(c, new object[] {cursor});
            }
            else
            {
                PanelForm.Cursor = cursor;
            }
        }

        /// <summary>
        /// The value is assigned to the progress bar's Value, whose setter throws when it lies
        /// outside the bar's Minimum..Maximum range; on the Invoke path such an exception comes
        /// back to the calling thread.
        /// </summary>
        public static void SetPanelFormMainProgressBarValue(int i)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (PanelForm.InvokeRequired)
            {
                // It's on a different thread, so use Invoke.
                var c = new SetPanelFormMainProgressBarValueCallBack(SetPanelFormMainProgressBarValue);
                PanelForm.Invoke(c, new object[] {i});
            }
            else
            {
                PanelForm.GetMainProgressBar().Value = i;
            }
        }

        /// <summary>
        /// Stored and written lower-case; ReadSettings maps a stored "tile" to "largeicon", so
        /// "tile" is never kept after a read.
        /// </summary>
        public static string fileListViewMode = "largeicon";

        /// <summary>
        /// Only filled by ReadSettings when an OwnTempPath element is met while UseStandardTempPath
        /// is already false; the value then also becomes MainForm.TempPath.
        /// </summary>
        public static string OwnTempPath = string.Empty;
        private int Id = 6;
        private Image PluginIconNormal = null;
        private Image PluginIconHover = null;
        /// <summary>
        /// -1 means all versions are kept; any other value is the index in the versions combo box,
        /// where 0 means none and 1 to 10 mean that many versions, for example 3 selects the item
        /// "3".
        /// </summary>
        public static int numberOfKeepedOldVersions = -1;
        public static string StandardPanelPath = "panel";

        /// <summary>
        /// Maps a file extension to the text stored in OpenInPanel; ReadSettings rebuilds it from
        /// CheckedRiskyFileExtensions, the reset button clears it, and that button is enabled only
        /// while it holds entries.
        /// </summary>
        public static Dictionary<string, string> CheckedRiskyFileExtensionsHashtable =
            new Dictionary<string, string>();

        /// <summary>
        /// Copied from the configuration before each read or write; the file names are appended
        /// without a separator, so the configured path has to end with one.
        /// </summary>
        private static string XmlFileStorePath = string.Empty;
        /// <summary>
        /// Window position and size are saved as ActiveXXPos, ActiveXYPos, ActiveXXSize and
        /// ActiveXYSize; when reading the settings fails on MacOS they become 50, 50, 780 and 600.
        /// </summary>
        public static int XStartPos = 0;
        public static int YStartPos = 0;
        public static int XSize = 0;
        public static int YSize = 0;
        public static int lastSplitterPosition = 200;
        /// <summary>
        /// The value is above Int32.MaxValue (2147483647), which is why these limits are long.
        /// </summary>
        public static long MaxFileSize = 2516582400;
        public static long MaxSizeForSinglePartDownload = 1048576;
        public static int LimitOfFileOrFolderEntriesPerRequest = 200;

        /// <summary>
        /// Settings are read first and any read error is swallowed inside ReadSettings, so the
        /// localized name and icons are loaded even without a settings file; an exception during
        /// icon loading is logged and the instance is still created.
        /// </summary>
        public PluginClass()
        {
            ReadPluginSettings();
            NameOfPlugin = WebweaverResources.GetString("Panel.PluginName.Text");
            try
            {
                if (!IconLoaded)
                {
                    // Without braces, the first else below belongs to the File.Exists test and the
                    // second to this skin test, so each skin either takes both files from
                    // customSkinPath or both from embedded resources, never one of each.
                    if (!WebweaverConfigurationClass.UseNewInternalSkin)
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "panel.gif") &&
                            File.Exists(WebweaverConfigurationClass.customSkinPath + "panel_hover.gif"))
                        {
                            PluginIconNormal = ImageHandler.GetImage(
                                WebweaverConfigurationClass.customSkinPath + "panel.gif");
                            PluginIconHover = ImageHandler.GetImage(
                                WebweaverConfigurationClass.customSkinPath + "panel_hover.gif");
                        }
                        else
                        {
                            // Manifest resource names are case-sensitive, so "Panel.Panel.gif" and
                            // "Panel.panel.png" must match the embedded names exactly; when a name
                            // is not found the stream is null, Image.FromStream fails and the
                            // catch below logs it.
                            Stream myStream =
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("Panel.Panel.gif");
                            PluginIconNormal = Image.FromStream(myStream);
                            myStream =
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("Panel.Panel_over.gif");
                            PluginIconHover = Image.FromStream(myStream);
                        }
                    else
                    {
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "panel.png") &&
                            File.Exists(WebweaverConfigurationClass.customSkinPath + "panel_over.png"))
                        {
                            PluginIconNormal = ImageHandler.GetImage(
                                WebweaverConfigurationClass.customSkinPath + "panel.png");
                            PluginIconHover = ImageHandler.GetImage(
                                WebweaverConfigurationClass.customSkinPath + "panel_over.png");
                        }
                        else
                        {
                            Stream myStream =
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("Panel.panel.png");
                            PluginIconNormal = Image.FromStream(myStream);
                            myStream =
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("Panel.panel_over.png");
                            PluginIconHover = Image.FromStream(myStream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Repeats the name and icon loading of the constructor, then creates all settings controls
        /// anew in the static fields, fills them from the current static settings, and ends by
        /// calling LogoffPlugin; an exception anywhere is logged and skips the remaining steps.
        /// </summary>
        public void InitPlugin()
        {
            NameOfPlugin = WebweaverResources.GetString("Panel.PluginName.Text");
            try
            {
                if (!IconLoaded)
                {
                    if (!WebweaverConfigurationClass.UseNewInternalSkin)
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "panel.gif") &&
                            File.Exists(WebweaverConfigurationClass.customSkinPath + "panel_hover.gif"))
                        {
                            PluginIconNormal = ImageHandler.GetImage(
                                WebweaverConfigurationClass.customSkinPath + "panel.gif");
                            PluginIconHover = ImageHandler.GetImage(
                                WebweaverConfigurationClass.customSkinPath + "panel_hover.gif");
                        }
                        else
                        {
                            Stream myStream =
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("Panel.Panel.gif");
                            PluginIconNormal = Image.FromStream(myStream);
                            myStream =
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("Panel.Panel_over.gif");
                            PluginIconHover = Image.FromStream(myStream);
                        }
                    else
                    {
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "panel.png") &&
                            File.Exists(WebweaverConfigurationClass.customSkinPath + "panel_over.png"))
                        {
                            PluginIconNormal = ImageHandler.GetImage(
                                WebweaverConfigurationClass.customSkinPath + "panel.png");
                            PluginIconHover = ImageHandler.GetImage(
                                WebweaverConfigurationClass.customSkinPath + "panel_over.png");
                        }
                        else
                        {
                            Stream myStream =
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("Panel.panel.png");
                            PluginIconNormal = Image.FromStream(myStream);
                            myStream =
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("Panel.panel_over.png");
                            PluginIconHover = Image.FromStream(myStream);
                        }
                    }
                }

                // Only this checkbox goes straight onto the host panel; the others are placed in
                // NormalSettingsPanel at (0, 40), so their locations are relative to that panel,
                // from y = 5 for the first row down to y = 190 for the group box.
                ModuleActivatedCheckBox = new CheckBox();
                ModuleActivatedCheckBox.FlatStyle = FlatStyle.System;
                ModuleActivatedCheckBox.Location = new Point(25, 20);
                ModuleActivatedCheckBox.Size = new Size(400, 24);
                ModuleActivatedCheckBox.TabIndex = 0;
                ModuleActivatedCheckBox.Text = WebweaverResources.GetString("Filestorage.ModuleActivatedCheckBox.Text");
                // The handler is an instance method, so the new controls are bound to the instance
                // on which InitPlugin last ran.
                ModuleActivatedCheckBox.CheckedChanged += ModuleActivatedCheckBoxCheckedChanged;

                // The panel must exist before Checked is set on the next step, because setting
                // Checked to true raises CheckedChanged and the handler sets
                // NormalSettingsPanel.Enabled.
                NormalSettingsPanel = new System.Windows.Forms.Panel();

                ModuleActivatedCheckBox.Checked = activated;
                // Records the activation state as it was when the settings page was built,
                // separate from the activated flag that later saves change.
                ActivationStatusAtStart = activated;

                EnterDescriptionBeforeUploadCheckBox = new CheckBox();
                EnterDescriptionBeforeUploadCheckBox.FlatStyle = FlatStyle.System;
                EnterDescriptionBeforeUploadCheckBox.Location = new Point(25, 55);
                EnterDescriptionBeforeUploadCheckBox.Size = new Size(380, 24);
                EnterDescriptionBeforeUploadCheckBox.TabIndex = 1;
                EnterDescriptionBeforeUploadCheckBox.Text =
                    WebweaverResources.GetString("Filestorage.EnterDescriptionBeforeUploadCheckBox.Text");
                EnterDescriptionBeforeUploadCheckBox.Checked = alwaysEnterFileDescriptionBeforeUpload;

                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox = new CheckBox();
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.FlatStyle = FlatStyle.System;
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Location = new Point(25, 5);
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Size = new Size(370, 24);
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.TabIndex = 1;
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Text =
                    WebweaverResources.GetString("Filestorage.AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Text");
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Checked = alwaysAskBeforeAutomaticUploadAfterChange;

                NumberOfKeepedOldVersionsLabel = new Label();
                NumberOfKeepedOldVersionsLabel.Text =
                    WebweaverResources.GetString("Filestorage.NumberOfKeptOldVersionsLabel.Text");
                // AutoSize is enabled only when osVersion is exactly "Windows"; on any other value
                // the label keeps its default size.
                NumberOfKeepedOldVersionsLabel.AutoSize = WebweaverConfigurationClass.osVersion == "Windows";
                NumberOfKeepedOldVersionsLabel.TextAlign = ContentAlignment.MiddleLeft;
                NumberOfKeepedOldVersionsLabel.Location = new Point(25, 33);

                NumberOfKeepedOldVersionsComboBox = new ComboBox();
                NumberOfKeepedOldVersionsComboBox.Width = 140;
                NumberOfKeepedOldVersionsComboBox.Items.Add(
                    WebweaverResources.GetString("Filestorage.NumberOfKeptOldVersionsComboBox.KeepNoVersions.Text"));
                // Yields twelve items: index 0 is the "keep none" text, indexes 1 to 10 are the
                // numbers 1 to 10, and index 11 is the "keep all" text.
                for (var i = 1; i <= 10; i++) NumberOfKeepedOldVersionsComboBox.Items.Add(i.ToString());
                NumberOfKeepedOldVersionsComboBox.Items.Add(
                    WebweaverResources.GetString("Filestorage.NumberOfKeptOldVersionsComboBox.KeepAllVersions.Text"));
                // A stored -1 selects the last item, index 11; any other stored value is used
                // directly as the index, and a value outside 0..11 makes SelectedIndex throw,
                // which the outer catch logs before LogoffPlugin is reached.
                if (numberOfKeepedOldVersions != -1)
                    NumberOfKeepedOldVersionsComboBox.SelectedIndex = numberOfKeepedOldVersions;
                else NumberOfKeepedOldVersionsComboBox.SelectedIndex = NumberOfKeepedOldVersionsComboBox.Items.Count - 1;
                NumberOfKeepedOldVersionsComboBox.Location = new Point(400, 30);
                NumberOfKeepedOldVersionsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                OnlyDeleteCleanFoldersCheckBox = new CheckBox();
                OnlyDeleteCleanFoldersCheckBox.FlatStyle = FlatStyle.System;
                OnlyDeleteCleanFoldersCheckBox.Location = new Point(25, 80);
                OnlyDeleteCleanFoldersCheckBox.Size = new Size(380, 24);
                OnlyDeleteCleanFoldersCheckBox.TabIndex = 1;
                OnlyDeleteCleanFoldersCheckBox.Text =
                    WebweaverResources.GetString("Filestorage.OnlyDeleteCleanFoldersCheckBox.Text");
                // The box is inverted: it is checked when folders that are not clean may be
                // deleted.
                OnlyDeleteCleanFoldersCheckBox.Checked = !OnlyDeleteCleanFolders;
                // Subscribing after Checked is set keeps the confirmation prompt from appearing
                // while the page is being built.
                OnlyDeleteCleanFoldersCheckBox.CheckedChanged += OnlyDeleteCleanFoldersCheckBoxChanged;

                ResetRiskyFileExtensionsGroupBox = new GroupBox();
                ResetRiskyFileExtensionsGroupBox.Text =
                    WebweaverResources.GetString("Filestorage.ResetRiskyFileExtensionsGroupBox.Text");
                ResetRiskyFileExtensionsGroupBox.Size = new Size(170, 45);
                ResetRiskyFileExtensionsGroupBox.Location = new Point(25, 190);
                ResetRiskyFileExtensionsButton = new Button();
                ResetRiskyFileExtensionsButton.Text =
                    WebweaverResources.GetString("Filestorage.ResetRiskyFileExtensionsButton.Text");
                ResetRiskyFileExtensionsButton.AutoSize = WebweaverConfigurationClass.osVersion == "Windows";
                ResetRiskyFileExtensionsButton.Location = new Point(10, 15);
                ResetRiskyFileExtensionsButton.Click += ResetRiskyFileExtensionsButtonClicked;

                ResetRiskyFileExtensionsGroupBox.Controls.Add(ResetRiskyFileExtensionsButton);

                // Disposes any existing panel window and resets the shared MainForm lists, so the
                // plugin starts each initialization without state from an earlier session.
                LogoffPlugin();
                // On MacOS the group box is widened from 170 to 195 pixels.
                if (WebweaverConfigurationClass.osVersion == "MacOS")
                    ResetRiskyFileExtensionsGroupBox.Size = new Size(195, 45);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public string PluginName
        {
            get { return NameOfPlugin; }
        }

        /// <summary>
        /// Returns only the file name of the executing assembly, without its directory.
        /// </summary>
        public string FileName
        {
            get
            {
                var fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
                return fi.Name;
            }
        }

        /// <summary>
        /// The setter changes the static flag without touching the checkbox; the next SaveSettings
        /// replaces it with the checkbox state.
        /// </summary>
        public bool IsActivated
        {
            get { return activated; }
            set { activated = value; }
        }

        public int PluginID
        {
            get { return Id; }
        }

        public Image PluginImageNormal
        {
            get { return PluginIconNormal; }
        }

        public Image PluginImageHover
        {
            get { return PluginIconHover; }
        }

        public bool PluginStatus
        {
            get { return PluginState; }
            set { PluginState = value; }
        }

        /// <summary>
        /// Settings are reread on each start, which also sets MainForm.TempPath again after
        /// LogoffPlugin has emptied it; the method returns true even when showing the form throws,
        /// and PluginState then stays unchanged.
        /// </summary>
        public bool StartPlugin()
        {
            ReadSettings();
            if (PanelForm == null)
                PanelForm = new MainForm();
            try
            {
                PanelForm.Show();
                PanelForm.Refresh();
                PanelForm.SetForm();
                PluginState = true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// Aborts running transfer threads, then keeps or deletes temporary data depending on
        /// SynchronizeOwnPanelTempPath, and finally hides the window; every failure is logged and
        /// the method always returns true.
        /// </summary>
        public bool StopPlugin()
        {
            try
            {
                // The fields are set to null after aborting, so later null checks in this class
                // see no running thread; an exception from the first abort skips the upload check.
                if (DownloadThread.SingleDownloadThread != null)
                {
                    DownloadThread.SingleDownloadThread.Abort();
                    DownloadThread.SingleDownloadThread = null;
                }
                if (UploadThread.singleUploadThread != null)
                {
                    UploadThread.singleUploadThread.Abort();
                    UploadThread.singleUploadThread = null;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }

            // The two branches are exclusive: when an own temp path is synchronized, its files are
            // kept and only the list is saved; otherwise files are deleted, but only when the
            // whole desktop is closing.
            if (SynchronizeOwnPanelTempPath)
            {
                try
                {
                    XmlFileStorePath = WebweaverConfigurationClass.ConfigFileStorePath;
                    // The file is overwritten and has the root WebweaverModulePanelSyncdata with
                    // one SyncFile element per list entry, each holding LocalPath, PanelLogin,
                    // PanelFileId and SaveTime.
                    var syncWriter = new XmlTextWriter(XmlFileStorePath + "Panel_syncdata.xml",
                        System.Text.Encoding.UTF8);
                    syncWriter.Formatting = Formatting.None;
                    syncWriter.WriteStartElement("WebweaverModulePanelSyncdata");
                    syncWriter.WriteString(Environment.NewLine);

                    for (var i = 0; i < MainForm.SynchronizeFileList.Count; i++)
                    {
                        var entry = MainForm.SynchronizeFileList[i];
                        syncWriter.WriteStartElement("SyncFile");
                        syncWriter.WriteStartElement("LocalPath");
                        syncWriter.WriteString(entry.LocalFilePath);
                        syncWriter.WriteEndElement();
                        syncWriter.WriteStartElement("PanelLogin");
                        syncWriter.WriteString(entry.Login);
                        syncWriter.WriteEndElement();
                        syncWriter.WriteStartElement("PanelFileId");
                        syncWriter.WriteString(entry.FileId);
                        syncWriter.WriteEndElement();
                        syncWriter.WriteStartElement("SaveTime");
                        syncWriter.WriteString(entry.SaveTime.ToString());
                        syncWriter.WriteEndElement();
                        syncWriter.WriteEndElement();
                    }
                    syncWriter.WriteEndElement();
                    syncWriter.Close();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                }
            }
            else
            {
                // When only the plugin stops and the desktop stays open, no temporary files are
                // deleted here.
                if (WebweaverConfigurationClass.WebWeaverDesktopClosing)
                {
                    // Delete open files if open-file list isn't empty
                    for (var i = 0; i < MainForm.OpenFileList.Count; i++)
                    {
                        try
                        {
                            // Each open file is deleted together with its containing folder;
                            // Directory.Delete without the recursive flag fails when that folder
                            // still holds anything, and the general catch below logs it.
                            File.Delete(MainForm.OpenFileList[i]);
                            Directory.Delete(Path.GetDirectoryName(MainForm.OpenFileList[i]));
                        }
                        catch (UnauthorizedAccessException)
                        {
                            try
                            {
                                // File.Delete throws UnauthorizedAccessException for a read-only
                                // file; replacing the attributes with Archive alone clears
                                // ReadOnly before the retry.
                                File.SetAttributes(MainForm.OpenFileList[i], FileAttributes.Archive);
                                File.Delete(MainForm.OpenFileList[i]);
                                Directory.Delete(Path.GetDirectoryName(MainForm.OpenFileList[i]));
                            }
                            catch (Exception ex)
                            {
                                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                            }
                        }
                        catch (Exception ex)
                        {
                            Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                    }

                    // delete the default temp dir and files in it
                    try
                    {
                        // Delete all files in temp path
                        // attention: If file in temp path which shouldn't be deleted is opened by a third-party program, this file can't be deleted and file deletion will be aborted
                        for (var i = 0; i < Directory.GetFiles(MainForm.TempPath).Length; i++)
                            File.Delete(Directory.GetFiles(MainForm.TempPath)[i]);

                        // Delete previously opened files (including folder) in standard temp path because we know, that these files are not opened anymore
                        for (var i = 0; i < FileChangeCheck.DeleteFileList.Count; i++)
                        {
                            // All three lists share one try block, so the first failing delete
                            // ends the remaining deletions of this list and of the dragged-file
                            // list.
                            File.Delete(FileChangeCheck.DeleteFileList[i]);
                            Directory.Delete(Path.GetDirectoryName(FileChangeCheck.DeleteFileList[i]));
                        }


                        // Delete files dragged from panel into other programs because we know, that these files are not opened anymore
                        for (var i = 0; i < MainForm.TempDragedFiles.Count; i++)
                        {
                            File.Delete(MainForm.TempDragedFiles[i]);
                            Directory.Delete(Path.GetDirectoryName(MainForm.TempDragedFiles[i]));
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                    }

                    // The dragged-file list is emptied even when deleting some of its files failed
                    // above.
                    MainForm.TempDragedFiles.Clear();
                    try
                    {
                        // The whole temp directory is removed recursively only when the session is
                        // not licensed; LogoffPlugin sets IsLicensed back to true.
                        if (!MainForm.IsLicensed)
                            Directory.Delete(MainForm.TempPath, true);
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                }
            }

            // The window is hidden rather than disposed, so the next StartPlugin shows the same
            // form.
            if (PanelForm != null)
            {
                PanelForm.Hide();
                // DoEvents processes pending window messages so the hide takes effect before the
                // method returns.
                Application.DoEvents();
            }

            PluginState = false;
            return true;
        }

        public void HandlePluginEvents()
        {
        }

        /// <summary>
        /// Places the controls that InitPlugin created onto the host's panel; called before
        /// InitPlugin, the static controls are null and the resulting exception is only logged.
        /// </summary>
        public void ShowPluginSettings(ref System.Windows.Forms.Panel PluginPanel)
        {
            try
            {
                //module is visible
                PluginPanel.Location = new Point(0, 0);
                PluginPanel.Name = "PluginPanel";
                PluginPanel.Size = new Size(598, 270);
                PluginPanel.TabIndex = 0;
                PluginPanel.SuspendLayout();

                PluginPanel.Controls.Add(ModuleActivatedCheckBox);
                ModuleActivatedCheckBox.Checked = activated;

                // The dependent settings are disabled while the module is deactivated, and the
                // reset button is usable only when risky extensions are stored.
                NormalSettingsPanel.Enabled = activated;
                ResetRiskyFileExtensionsButton.Enabled = CheckedRiskyFileExtensionsHashtable.Count > 0;
                NormalSettingsPanel.Controls.Add(EnterDescriptionBeforeUploadCheckBox);
                NormalSettingsPanel.Controls.Add(AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox);
                NormalSettingsPanel.Controls.Add(NumberOfKeepedOldVersionsComboBox);
                NormalSettingsPanel.Controls.Add(NumberOfKeepedOldVersionsLabel);
                NormalSettingsPanel.Controls.Add(OnlyDeleteCleanFoldersCheckBox);
                NormalSettingsPanel.Controls.Add(ResetRiskyFileExtensionsGroupBox);
                NormalSettingsPanel.Location = new Point(0, 40);
                NormalSettingsPanel.Size = new Size(554, 254);

                // NormalSettingsPanel sits below the activation checkbox at y = 40, and its
                // children are positioned relative to it.
                PluginPanel.Controls.Add(NormalSettingsPanel);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public void SavePluginSettings()
        {
            // Both interface methods only forward to the static implementations, which the
            // settings page and the constructor also use.
            SaveSettings();
        }

        public void ReadPluginSettings()
        {
            ReadSettings();
        }

        // free/reset additionally references
        public void LogoffPlugin()
        {
            // The window of the ended session goes with it (StopPlugin, which the host calls
            // afterwards, no longer reaches it). GetPanelForm and the other static helpers read
            // PanelForm without a null check and throw until StartPlugin creates a new form.
            if (PanelForm != null)
                PanelForm.Dispose();
            // The shared MainForm collections are replaced with new empty ones, TempPath is
            // emptied until the next ReadSettings sets it, and only the download thread is aborted
            // here.
            PanelForm = null;
            MainForm.DownloadedFileSystems = new List<string>();
            MainForm.errorFileSystems = new List<string>();
            MainForm.OpenFileList = new List<string>();
            MainForm.TempPath = string.Empty;
            MainForm.WindowsFileDescriptionHashTable = new Dictionary<string, string>();
            MainForm.IsLicensed = true;
            MainForm.AllFileSystems = new List<string>();
            MainForm.FileCheckList = new List<ThreadObject>();
            if (DownloadThread.SingleDownloadThread != null)
            {
                DownloadThread.SingleDownloadThread.Abort();
                DownloadThread.SingleDownloadThread = null;
            }
        }

        /// <summary>
        /// Copies the states of the static controls into the settings fields, so InitPlugin must
        /// have created the controls first; it then forces the standard temp path and rewrites
        /// Panel_module.xml in full.
        /// </summary>
        public static void SaveSettings()
        {
            // Save the module settings
            activated = ModuleActivatedCheckBox.Checked;
            alwaysEnterFileDescriptionBeforeUpload = EnterDescriptionBeforeUploadCheckBox.Checked;
            alwaysAskBeforeAutomaticUploadAfterChange = AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Checked;
            OnlyDeleteCleanFolders = !OnlyDeleteCleanFoldersCheckBox.Checked;
            try
            {
                // Maps the combo index back to the stored count: index 11, the "keep all" item,
                // becomes -1, index 0 stays 0 for none; with nothing selected SelectedIndex is -1,
                // which is also read back as keep all.
                numberOfKeepedOldVersions = NumberOfKeepedOldVersionsComboBox.SelectedIndex;
                if (numberOfKeepedOldVersions == NumberOfKeepedOldVersionsComboBox.Items.Count - 1)
                    numberOfKeepedOldVersions = -1;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                numberOfKeepedOldVersions = 0;
            }

            // The own temp path is dropped on every save, and MainForm.TempPath is set to the
            // standard folder under the system temp path.
            UseStandardTempPath = true;
            MainForm.TempPath = Path.GetTempPath() + "WW3D_Panel";

            try
            {
                XmlFileStorePath = WebweaverConfigurationClass.ConfigFileStorePath;
                // XmlTextWriter creates or overwrites the file; elements follow in a fixed order,
                // but ReadSettings matches them by name, so the order does not matter for reading.
                var moduleWriter = new XmlTextWriter(XmlFileStorePath + "Panel_module.xml", System.Text.Encoding.UTF8);
                moduleWriter.Formatting = Formatting.None;
                moduleWriter.WriteStartElement("WebweaverModuleSettings");
                // The newline text nodes only format the file; ReadSettings acts on element nodes
                // alone.
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("PluginName");
                moduleWriter.WriteString(NameOfPlugin);
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("ModuleActivated");
                // Boolean.ToString gives "True" or "False"; lower-casing matches the "true"
                // comparison in ReadSettings, which lower-cases what it reads as well.
                moduleWriter.WriteString(activated.ToString().ToLower());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("FileListViewMode");
                moduleWriter.WriteString(fileListViewMode.ToLower());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("AlwaysEnterFileDescriptionBeforeUpload");
                moduleWriter.WriteString(alwaysEnterFileDescriptionBeforeUpload.ToString().ToLower());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("AlwaysAskBeforeAutomaticUploadAfterChange");
                moduleWriter.WriteString(alwaysAskBeforeAutomaticUploadAfterChange.ToString().ToLower());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("OnlyDeleteCleanFolders");
                moduleWriter.WriteString(OnlyDeleteCleanFolders.ToString().ToLower());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("NumberOfKeptOldFileVersionsAtAutomaticUpload");
                moduleWriter.WriteString(numberOfKeepedOldVersions.ToString());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("UseStandardTempPath");
                moduleWriter.WriteString(UseStandardTempPath.ToString().ToLower());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("ActiveXXPos");
                moduleWriter.WriteString(XStartPos.ToString());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("ActiveXYPos");
                moduleWriter.WriteString(YStartPos.ToString());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("ActiveXXSize");
                moduleWriter.WriteString(XSize.ToString());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("ActiveXYSize");
                moduleWriter.WriteString(YSize.ToString());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("LastSplitterPosition");
                moduleWriter.WriteString(lastSplitterPosition.ToString());
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                moduleWriter.WriteStartElement("CheckedRiskyFileExtensions");
                moduleWriter.WriteString(Environment.NewLine);
                // Each entry becomes a RiskyExtension element with Extension and OpenInPanel
                // children, which ReadSettings reads back into the dictionary.
                foreach (var extension in CheckedRiskyFileExtensionsHashtable.Keys)
                {
                    moduleWriter.WriteStartElement("RiskyExtension");
                    moduleWriter.WriteStartElement("Extension");
                    moduleWriter.WriteString(extension);
                    moduleWriter.WriteEndElement();
                    moduleWriter.WriteStartElement("OpenInPanel");
                    moduleWriter.WriteValue(CheckedRiskyFileExtensionsHashtable[extension].ToLower());
                    moduleWriter.WriteEndElement();
                    moduleWriter.WriteEndElement();
                    moduleWriter.WriteString(Environment.NewLine);
                }
                moduleWriter.WriteEndElement();
                moduleWriter.WriteString(Environment.NewLine);
                // Closes the root element; Close then flushes the writer and releases the file.
                moduleWriter.WriteEndElement();
                moduleWriter.Close();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Streams through the file once and updates a static field only for elements that occur,
        /// so missing elements keep their current values; a missing file or a malformed number
        /// throws, the catch logs it, and elements after the failure are not applied.
        /// </summary>
        public static void ReadSettings()
        {
            // The standard temp path holds unless the file names an own one, also when there is
            // no settings file yet.
            MainForm.TempPath = Path.GetTempPath() + "WW3D_Panel";
            try
            {
                XmlFileStorePath = WebweaverConfigurationClass.ConfigFileStorePath;
                var moduleReader = new XmlTextReader(XmlFileStorePath + "Panel_module.xml");
                // With no resolver, no external DTDs or entities referenced by the file are
                // loaded.
                moduleReader.XmlResolver = null;
                while (moduleReader.Read())
                {
                    if (moduleReader.NodeType == XmlNodeType.Element)
                    {
                        if (moduleReader.LocalName == "ModuleActivated")
                            activated = moduleReader.ReadString().ToLower() == "true";
                        else if (moduleReader.LocalName == "FileListViewMode")
                        {
                            fileListViewMode = moduleReader.ReadString();
                            if (fileListViewMode == "tile") fileListViewMode = "largeicon";
                        }
                        else if (moduleReader.LocalName == "AlwaysEnterFileDescriptionBeforeUpload")
                            alwaysEnterFileDescriptionBeforeUpload = moduleReader.ReadString().ToLower() == "true";
                        else if (moduleReader.LocalName == "AlwaysAskBeforeAutomaticUploadAfterChange")
                            alwaysAskBeforeAutomaticUploadAfterChange = moduleReader.ReadString().ToLower() == "true";
                        else if (moduleReader.LocalName == "NumberOfKeptOldFileVersionsAtAutomaticUpload")
                            numberOfKeepedOldVersions = Convert.ToInt32(moduleReader.ReadString());
                        else if (moduleReader.LocalName == "OnlyDeleteCleanFolders")
                            OnlyDeleteCleanFolders = moduleReader.ReadString().ToLower() == "true";
                        else if (moduleReader.LocalName == "UseStandardTempPath")
                            UseStandardTempPath = moduleReader.ReadString().ToLower() == "true";

                        // This block runs for every element, not only inside the chain above, so
                        // order matters: UseStandardTempPath false must come before OwnTempPath;
                        // while it is true, each element resets TempPath to the standard folder.
                        if (!UseStandardTempPath)
                        {
                            if (moduleReader.LocalName == "OwnTempPath")
                            {
                                OwnTempPath = moduleReader.ReadString();
                                MainForm.TempPath = OwnTempPath;
                            }
                            if (moduleReader.LocalName == "SynchronizeOwnTempPath")
                                SynchronizeOwnPanelTempPath = moduleReader.ReadString().ToLower() == "true";
                        }
                        else
                        {
                            MainForm.TempPath = Path.GetTempPath() + "WW3D_Panel";
                        }

                        // A separate chain after the temp-path block; elements already handled
                        // above match nothing here and fall through.
                        if (moduleReader.LocalName == "ActiveXXPos")
                            XStartPos = Convert.ToInt32(moduleReader.ReadString());
                        else if (moduleReader.LocalName == "ActiveXYPos")
                            YStartPos = Convert.ToInt32(moduleReader.ReadString());
                        else if (moduleReader.LocalName == "ActiveXXSize")
                            XSize = Convert.ToInt32(moduleReader.ReadString());
                        else if (moduleReader.LocalName == "ActiveXYSize")
                            YSize = Convert.ToInt32(moduleReader.ReadString());
                        else if (moduleReader.LocalName == "LastSplitterPosition")
                        {
                            lastSplitterPosition = Convert.ToInt32(moduleReader.ReadString());
                        }
                        else if (moduleReader.LocalName == "CheckedRiskyFileExtensions")
                        {
                            // The subtree reader is limited to this element; the dictionary is
                            // cleared first, so the file's entries replace any held before.
                            var subReader = moduleReader.ReadSubtree();
                            CheckedRiskyFileExtensionsHashtable.Clear();
                            var riskyExtension = string.Empty;
                            var openInPanel = string.Empty;
                            while (subReader.Read())
                                if (subReader.NodeType == XmlNodeType.Element)
                                    if (subReader.LocalName == "RiskyExtension")
                                    {
                                        // Values from one RiskyExtension carry over until both are
                                        // non-empty, so an entry with only OpenInPanel can pair
                                        // with the next entry's Extension, while an entry with
                                        // only Extension is overwritten by the next Extension.
                                        var subReader2 = subReader.ReadSubtree();
                                        while (subReader2.Read())
                                        {
                                            if (subReader2.LocalName == "Extension")
                                                riskyExtension = subReader2.ReadString();
                                            else if (subReader2.LocalName == "OpenInPanel")
                                                openInPanel = subReader2.ReadString();
                                        }

                                        if (riskyExtension != string.Empty && openInPanel != string.Empty)
                                        {
                                            // A repeated extension makes Dictionary.Add throw, and
                                            // the outer catch then stops reading the rest of the
                                            // file.
                                            CheckedRiskyFileExtensionsHashtable.Add(riskyExtension, openInPanel);
                                            riskyExtension = string.Empty;
                                            openInPanel = string.Empty;
                                        }
                                    }
                        }
                    }
                }
                moduleReader.Close();
            }
            catch (Exception ex)
            {
                // A missing file lands here too; only MacOS gets default window geometry, other
                // systems keep the values already held, 0 at first start.
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                // Set default window position and size
                if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    XStartPos = 50;
                    YStartPos = 50;
                    XSize = 780;
                    YSize = 600;
                }
            }
        }

        /// <summary>
        /// Enables or disables all settings below the activation checkbox as soon as it is toggled,
        /// before any save.
        /// </summary>
        private void ModuleActivatedCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            NormalSettingsPanel.Enabled = ModuleActivatedCheckBox.Checked;
        }

        /// <summary>
        /// SaveSettings writes every current control state, not just the cleared extensions, before
        /// the button is disabled.
        /// </summary>
        private void ResetRiskyFileExtensionsButtonClicked(object sender, EventArgs e)
        {
            CheckedRiskyFileExtensionsHashtable.Clear();
            SaveSettings();
            MessageBox.Show(WebweaverResources.GetString("Filestorage.RiskyFileExtensionsResetDone.Text"),
                WebweaverResources.GetString("Filestorage.RiskyFileExtensionsResetDone.Title"), MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            ResetRiskyFileExtensionsButton.Enabled = false;
        }

        private void OnlyDeleteCleanFoldersCheckBoxChanged(object sender, EventArgs e)
        {
            // The prompt appears only when the box is checked; answering No unchecks it, which
            // raises CheckedChanged again, but that call returns at this test, so it does not
            // loop.
            if (OnlyDeleteCleanFoldersCheckBox.Checked)
                if (MessageBox.Show(
                        WebweaverResources.GetString("Filestorage.DoYouReallyWantToDeleteUncleanFolders.Text"),
                        WebweaverResources.GetString("Filestorage.DoYouReallyWantToDeleteUncleanFolders.Title"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    OnlyDeleteCleanFoldersCheckBox.Checked = false;
        }

        #region Control Definitions

        /// <summary>
        /// Static like the settings, so the last InitPlugin call replaces the controls used by
        /// ShowPluginSettings and SaveSettings.
        /// </summary>
        private static CheckBox ModuleActivatedCheckBox;
        private static CheckBox EnterDescriptionBeforeUploadCheckBox;
        private static CheckBox AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox;
        private static ComboBox NumberOfKeepedOldVersionsComboBox;
        private static Label NumberOfKeepedOldVersionsLabel;
        private static GroupBox ResetRiskyFileExtensionsGroupBox;
        private static Button ResetRiskyFileExtensionsButton;
        private static CheckBox OnlyDeleteCleanFoldersCheckBox;
        private static System.Windows.Forms.Panel NormalSettingsPanel;

        #endregion
        #endregion
    }
}
