/*
 * Implements the host's IPlugin contract for the file storage module. It loads the module icons,
 * keeps the module's options in static fields shared by every PluginClass instance, builds the
 * option controls and saves the options to an XML settings file. The constructor reads that file
 * first. InitPlugin then builds the controls that ShowPluginSettings places on the host panel and
 * SaveSettings reads back, so InitPlugin must have completed before either of them runs.
 * StartPlugin shows the single MainForm window kept in a static field, and the static helpers
 * marshal their work onto that window's UI thread. StopPlugin either saves the synchronization
 * list or deletes downloaded temporary files, and LogoffPlugin disposes the window, resets
 * MainForm's static lists and aborts the transfer threads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Webweaver;
using PriveTix;
using MideTec;
using Plugin;

using System.Collections.Generic;

using Filestorage; //für download/uploadThread ...
using MainForm = Filestorage.MainForm;

namespace Plugin
{	
	/// <summary>
	/// Plugin class of the file storage module.
	/// </summary>
	public class PluginClass : IPlugin
	{
		#region private vars
        /// <summary>
        /// Returned unchanged by PluginID; nothing in this class assigns it again.
        /// </summary>
        private int Id = 4;
        
        /// <summary>
        /// Static, so this flag, like the other options below, is shared by every PluginClass
        /// instance. ReadSettings loads it from the settings file, and SaveSettings copies it from
        /// the activation check box before writing it back.
        /// </summary>
        private static bool activated = true;
        private static bool alwaysEnterFileDescriptionBeforeUpload = true;
        /// <summary>
        /// The options dialog shows this inverted: DeleteNotCleanFoldersCheckBox is checked when
        /// this flag is false, and SaveSettings negates the box again.
        /// </summary>
        private static bool onlyDeleteCleanFolders = true;
        /// <summary>
        /// Decides what TempPath returns. While it is true, ReadSettings also clears ownTempPath
        /// for every element it reads.
        /// </summary>
        private static bool useStandardTempPath = true;
        //keep original position of left and right panel (if changed, after dragging) while resizing main window
        private static int lastSplitterPositionVertical = 200; //splitter between left and right panel
        /// <summary>
        /// SaveSettings does not write this value; only the vertical position is saved.
        /// </summary>
        private static int lastSplitterPositionHorizontal = 200; //splitter af the right panel (file and information panel)
        /* limit of files or folders per request (0 = off) */
        private static int limitOfFileOrFolderEntriesPerRequest = 0;
        private static long maxFileSize = 2516582400L; //2400 MB
        private static string fileListViewMode = "details";
        /// <summary>
        /// Filled by ReadSettings only when the file turns the standard path off. SaveSettings
        /// fills it from the text box, or from TempPath when the standard path is chosen.
        /// </summary>
        private static string ownTempPath = string.Empty;
        /// <summary>
        /// Set from the localized resource string in the constructor and again in InitPlugin.
        /// SaveSettings writes it as PluginName, but ReadSettings never reads that element back.
        /// </summary>
        private static string nameOfPlugin = string.Empty;
        
        //system import risky file extensions organizized in a hashtable
        //true = open in filestorage, false = open outside filestorage
        private static Dictionary<string, string> checkedRiskyFileExtensionsHashtable = new Dictionary<string, string>();
        
        /// <summary>
        /// The single file storage window. StartPlugin creates it when null, and LogoffPlugin
        /// disposes and clears it. The static form helpers below dereference it directly, so they
        /// may only be called while it is set.
        /// </summary>
        private static MainForm fileStorageForm = null;
        #endregion


        #region private functions and structures  
        
        /// <summary>
        /// These delegate types match the signatures of the static form helpers. Each helper can
        /// therefore pass itself to Control.Invoke and be re-entered on the window's UI thread.
        /// </summary>
        private delegate void FileStorageFormRefreshCallBack();
        private delegate MainForm GetFileStorageFormCallBack();
        private delegate ImageList GetFileStorageFormFolderIconListCallBack();
        private delegate void SetFileStorageFormCursorCallBack(Cursor cursor);
        private delegate void SetFileStorageFormMainProgressBarValueCallBack(int i);
        #endregion

		#region public static vars
        //Options Dialog Window
        private static Button SelectOwnTempPathButton { get; set; }
        /// <summary>
        /// ShowPluginSettings disables it when no risky extension is stored, and the reset handler
        /// disables it after emptying the list.
        /// </summary>
        private static Button ResetRiskyFileExtensionsButton { get; set; }

        /// <summary>
        /// Added to the settings panel only when IsPlusVersion is true.
        /// </summary>
        private static Button FolderSyncSettingsButton { get; set; }
        
        /// <summary>
        /// Every option control is created by InitPlugin and replaced on each call.
        /// ShowPluginSettings places these controls and SaveSettings reads them, so both need a
        /// completed InitPlugin.
        /// </summary>
        private static CheckBox ModuleActivatedCheckBox { get; set; }
        private static CheckBox EnterDescriptionBeforeUploadCheckBox { get; set; }
        private static CheckBox AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox { get; set; }
        /// <summary>
        /// Checked means the system temp folder is used. Its handler disables the own-path text
        /// box, browse button and sync box.
        /// </summary>
        private static CheckBox SystemPathCheckBox { get; set; }
        private static CheckBox SynchronizeFilesCheckBox { get; set; }

        private static GroupBox ResetRiskyFileExtensionsGroupBox { get; set; }
        private static CheckBox DeleteNotCleanFoldersCheckBox { get; set; }
        
        private static ComboBox NumberOfKeepedOldVersionsComboBox { get; set; }
        private static GroupBox OwnTempPathGroupBox { get; set; }
        
        private static Label NumberOfKeepedOldVersionsLabel { get; set; }
        private static Panel NormalSettingsPanel { get; set; }
        private static TextBox OwnTempPathTextBox { get; set; }
        
        /// <summary>
        /// Records activated as InitPlugin found it, before the user can change the check box.
        /// </summary>
        public static Boolean ActivationStatusAtStart { get; set; }
		
		/// <summary>
		/// InitPlugin forces this to false on MacOS and UNIX. ReadSettings also forces it to false
		/// on MacOS when the settings file cannot be read.
		/// </summary>
		public static bool AlwaysEnterFileDescriptionBeforeUpload
		{
			get { return alwaysEnterFileDescriptionBeforeUpload; }
			set{ alwaysEnterFileDescriptionBeforeUpload = value;}
		}
		
		/// <summary>
		/// Only read in this class: the constructor and InitPlugin skip icon loading when it is
		/// true.
		/// </summary>
		public static bool IconLoaded {get; set;}
        
        /// <summary>option if the Webweaver Plus ("free") version is installed</summary>
		public static bool IsPlusVersion{get; set;}
		
		/// <summary>Shows if PluginRunning or not</summary>
		public static bool FilestoragePluginState {get; set;}
		
		public static bool OnlyDeleteCleanFolders
		{
			get { return onlyDeleteCleanFolders; }
			set{ onlyDeleteCleanFolders = value;}
		}
        
        /// <summary>
        /// Instance view of the static FilestoragePluginState. StartPlugin sets it to true after
        /// showing the window, and StopPlugin always sets it back to false.
        /// </summary>
        public bool PluginStatus
        {
            get { return FilestoragePluginState; }
            set { FilestoragePluginState = value; }
        }
		
		/// <summary>Option for synchronizing the own temp path, if not using the standard path (no effect of not using)</summary>
		public static bool SynchronizeOwnFilestorageTempPath { get; set; }
		
		public static string TempPath 
		{
			get
			{
				// With the standard path off, OwnTempPath is returned exactly as stored, even when
				// it is empty. Callers such as StopPlugin append their own separator.
				if ( ! UseStandardTempPath)
					return OwnTempPath;
				
				// Path.GetTempPath ends with a directory separator, so the folder name is appended
				// directly. Example: a system temp folder of C:\Temp\ yields
				// C:\Temp\WW3D_filebrowser.
				return Path.GetTempPath()+"WW3D_filebrowser";
			}
		}
		
		public static bool UseStandardTempPath
		{
			get { return useStandardTempPath; }
			set{ useStandardTempPath = value;}
		}
        
        /* folder synchronization handling for folders extra or on root or make a subfolder and put in all files */
        public static bool UseFolderSync { get; set;}
        #endregion

        #region public static getter and setter 

        /// <summary>get / set last position of split bar left and right of file storage form</summary>
        public static int LastSplitterPositionHorizontal
        {
        	get{ return lastSplitterPositionHorizontal; }
        	set{ lastSplitterPositionHorizontal = value; }
        }
        
        /// <summary>get / set last position of split bar between file storage form panels</summary>
        public static int LastSplitterPositionVertical
        {
        	get{ return lastSplitterPositionVertical; }
        	set{ lastSplitterPositionVertical = value; }
        }
        
		/// <summary>Limits the number of deliveded file or folder information from remote server
        /// 0 = open ended</summary>
        public static int LimitOfFileOrFolderEntriesPerRequest {
			get { return limitOfFileOrFolderEntriesPerRequest; }
			set { limitOfFileOrFolderEntriesPerRequest = value; }
		}
		
		/// <summary>
		/// Defaults of 1024 by 560 apply until ReadSettings finds ActiveXXSize and ActiveXYSize. On
		/// MacOS, InitPlugin overwrites both with 780 by 600.
		/// </summary>
		public static int XSize {get; set;} = 1024; //size of main window x = activeXXSize
		/// <summary>
		/// Zero until the settings file supplies ActiveXXPos and ActiveXYPos, or until the MacOS
		/// defaults of 50 are applied.
		/// </summary>
		public static int XStartPos {get; set;} //startposition of main window
		public static int YSize {get; set;} = 560; //size of main window y
		public static int YStartPos {get; set;} //window position

		/// <summary>This is the max size that any file can have. Set the value in bytes.</summary>
		public static long MaxFileSize
		{ 
			get{ return maxFileSize; }
			set{ maxFileSize = value; }
		}
		
		/// <summary>
		/// Defaults to "details". SaveSettings writes the value lowercased, and ReadSettings stores
		/// whatever text the file holds.
		/// </summary>
		public static string FileListViewMode
		{
			get { return fileListViewMode; }
			set{ fileListViewMode = value; }
		}
		
		public static string OwnTempPath
		{
			get { return ownTempPath; }
			set{ 
            	ownTempPath = value; 
            }
		}
        
        /// <summary>
        /// An auto-property with its own storage, separate from the fileStorageForm field that
        /// StartPlugin and the helpers use. No code in this class assigns it.
        /// </summary>
        public static MainForm FileStorageForm {get; set;}

        /// <summary>
        /// Maps an extension string to the text saved under OpenInFilestorage. ReadSettings refills
        /// it from the settings file, SaveSettings writes every pair, and the reset button empties
        /// it.
        /// </summary>
        public static Dictionary<string, string> CheckedRiskyFileExtensionsHashtable 
        {
            get { return checkedRiskyFileExtensionsHashtable; }
            set { checkedRiskyFileExtensionsHashtable = value; }
        }
        #endregion
        
        #region public plugin interface GetSetters
        /// <summary>
        /// Instance access to the static activated flag, so every instance reports and changes the
        /// same value.
        /// </summary>
        public bool IsActivated
        {
            get { return activated; }
            set { activated = value; }
        }

        public string FileName
        {
            get
            {
                // Returns only the file name and extension of the assembly that contains this
                // class, without its directory.
                FileInfo fi2 = new FileInfo(Assembly.GetExecutingAssembly().Location);
                return fi2.Name;
            }
        }

        public int PluginID
        {
            get { return Id; }
        }

        public Image PluginImageHover
        {
            get { return PluginIconHover; }
        }

        public Image PluginImageNormal
        {
            get { return PluginIconNormal; }
        }
        
        /// <summary>
        /// Set by the constructor or InitPlugin from skin files or embedded resources. It stays
        /// null if loading threw the first time, or if IconLoaded was already true.
        /// </summary>
        private Image PluginIconNormal {get; set;}
        private Image PluginIconHover {get; set;}

        public string PluginName
        {
            get { return nameOfPlugin; }
        }
        #endregion
        
        #region public static functions
        public static ImageList GetFileStorageFormFolderIconList()
        {
        	// Called from a thread other than the window's, the method passes itself to Invoke,
        	// runs again on the UI thread and returns that result. The second run takes the direct
        	// path because InvokeRequired is then false.
        	if(fileStorageForm.InvokeRequired)
			{
        		PluginClass.GetFileStorageFormFolderIconListCallBack d = new PluginClass.GetFileStorageFormFolderIconListCallBack(GetFileStorageFormFolderIconList);
				return (ImageList)fileStorageForm.Invoke(d);
			}
			
			return fileStorageForm.FolderIconList;
        }
        
        /// <summary>
        /// Get the instance of the file storage form
        /// </summary>
        /// <returns></returns>
        public static MainForm GetFileStorageForm()
        {
        	// Uses the same marshaling as the icon list helper. Either path returns the same
        	// static field reference.
        	if(fileStorageForm.InvokeRequired)
			{
        		PluginClass.GetFileStorageFormCallBack d = new PluginClass.GetFileStorageFormCallBack(GetFileStorageForm);
				return (MainForm)fileStorageForm.Invoke(d);
			}
			
			return fileStorageForm;
        }

        public static void FileStorageFormRefresh()
        {
			// Invoke blocks the calling thread until the refresh has run on the UI thread.
			if(fileStorageForm.InvokeRequired)
			{
				PluginClass.FileStorageFormRefreshCallBack d = new PluginClass.FileStorageFormRefreshCallBack(FileStorageFormRefresh);
				fileStorageForm.Invoke(d);
			}
			else
				fileStorageForm.Refresh();
		}
		
		/// <summary>Set the Cursor of the filestore form. Mainly for showing activity.</summary>
		/// <param name="cursor"></param>
		public static void SetFileStorageFormCursor(Cursor cursor)
		{
			// The cursor travels in Invoke's object array, so the re-entered call receives the
			// same argument.
			if(fileStorageForm.InvokeRequired)
			{
				PluginClass.SetFileStorageFormCursorCallBack d = new PluginClass.SetFileStorageFormCursorCallBack(SetFileStorageFormCursor);
				fileStorageForm.Invoke(d, new object[] { cursor });
			}
			else if(WebweaverConfigurationClass.guiMode)
			{
				// Applied only when guiMode is set; otherwise the call does nothing. The refresh
				// that follows takes its direct branch, because this code already runs on the UI
				// thread.
				fileStorageForm.Cursor = cursor;
				FileStorageFormRefresh();
			}
		}
		
		/// <summary>Set the value of mainprogress bar of the file storage form.</summary>
		/// <param name="i"></param>
		public static void SetFileStorageFormMainProgressBarValue(int i)
		{
			if(fileStorageForm.InvokeRequired)
			{
				PluginClass.SetFileStorageFormMainProgressBarValueCallBack d = new PluginClass.SetFileStorageFormMainProgressBarValueCallBack(SetFileStorageFormMainProgressBarValue);
				fileStorageForm.Invoke(d, new object[] { i });
			}
			else if(WebweaverConfigurationClass.guiMode)
			{
				// Callers must pass a value within the bar's Minimum to Maximum range.
				// ProgressBar.Value throws ArgumentOutOfRangeException otherwise, and nothing here
				// catches it.
				fileStorageForm.GetMainProgressBar().Value = i;
			}
		}
        #endregion
        
        /// <summary>
        /// Initializes the module
        /// </summary>
        public PluginClass()
        {
            //first get/set settings
            ReadPluginSettings();
            
            // The name always comes from the resource string, whatever the settings file
            // contained, because ReadSettings does not read PluginName.
            nameOfPlugin = WebweaverResources.GetString("FileStorage.PluginName.Text");

        	try
            {
                // Icons are loaded only while IconLoaded is false. Any exception during loading is
                // swallowed, and the icons keep whatever value they had before.
                if (!IconLoaded)
                {
                    // The old skin uses a GIF pair and the new internal skin a PNG pair. Files in
                    // customSkinPath are used only when both files of the pair exist. Otherwise
                    // both icons come from resources embedded in this assembly.
                    if (WebweaverConfigurationClass.UseNewInternalSkin == false)
                    {
                        //use extern pics
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath+"filestorage.gif")
                            && File.Exists(WebweaverConfigurationClass.customSkinPath + "filestorage_hover.gif"))
                        {
                            PluginIconNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath+"filestorage.gif");
                            PluginIconHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath+"filestorage_hover.gif");
                        }
                        //or intern
                        else
                        {
                            // The embedded resources are looked up by name. If one cannot be
                            // loaded, the resulting exception lands in the empty catch below and
                            // the remaining icon is not set.
                            Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Filestorage.filestorage.gif");
                            PluginIconNormal = Image.FromStream(iconStream);

                            iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Filestorage.filestorage_over.gif");
                            PluginIconHover = Image.FromStream(iconStream);
                        }
                    }
                    else
                    {
                        //use extern pics
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "filestorage.png")
                            && File.Exists(WebweaverConfigurationClass.customSkinPath + "filestorage_over.png"))
                        {
                            PluginIconNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "filestorage.png");
                            PluginIconHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "filestorage_over.png");
                        }
                        //or intern
                        else
                        {
                            Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Filestorage.filestorage.png");
                            PluginIconNormal = Image.FromStream(iconStream);

                            iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Filestorage.filestorage_over.png");
                            PluginIconHover = Image.FromStream(iconStream);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Initializes the plugin
        /// </summary>
        public void  InitPlugin()
        {
            ConfigurationClass config = ConfigurationClass.WebweaverConfiguration;

            //set name of plugin in the user selected language
            nameOfPlugin = WebweaverResources.GetString("FileStorage.PluginName.Text");

            // An exception while building the option controls ends InitPlugin at that point.
            // Option controls not yet created stay null, and ShowPluginSettings and SaveSettings
            // then fail on them.
            try
            {
            	// This block performs the same icon loading as the constructor. While IconLoaded
            	// stays false, every InitPlugin call loads the icons again.
            	if (!IconLoaded)
                {
                    if (WebweaverConfigurationClass.UseNewInternalSkin == false)
                    {
                        //use extern pics
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "filestorage.gif")
                            && File.Exists(WebweaverConfigurationClass.customSkinPath + "filestorage_hover.gif"))
            			{
                            PluginIconNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "filestorage.gif");
                            PluginIconHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "filestorage_hover.gif");
						}
						//or intern
						else
						{
							Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Filestorage.filestorage.gif");
                            PluginIconNormal = Image.FromStream(iconStream);
							
							iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Filestorage.filestorage_over.gif");
                            PluginIconHover = Image.FromStream(iconStream);
						}
                    }
                    else
                    {
                        //use extern pics
                        if (File.Exists(WebweaverConfigurationClass.customSkinPath + "filestorage.png")
                            && File.Exists(WebweaverConfigurationClass.customSkinPath + "filestorage_over.png"))
                        {
                            PluginIconNormal = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "filestorage.png");
                            PluginIconHover = ImageHandler.GetImage(WebweaverConfigurationClass.customSkinPath + "filestorage_over.png");
                        }
                        //or intern
                        else
                        {
                            Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Filestorage.filestorage.png");
                            PluginIconNormal = Image.FromStream(iconStream);

                            iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Filestorage.filestorage_over.png");
                            PluginIconHover = Image.FromStream(iconStream);
                        }
                    }
            	}
            }
            catch (Exception) { }

            try
            {
                //Options Dialog Window
                ModuleActivatedCheckBox = new CheckBox();
                ModuleActivatedCheckBox.FlatStyle = FlatStyle.System;
                
                ModuleActivatedCheckBox.Location = new System.Drawing.Point(25, 20);
                ModuleActivatedCheckBox.Size = new System.Drawing.Size(400, 24);
                ModuleActivatedCheckBox.TabIndex = 0;
                ModuleActivatedCheckBox.Text = WebweaverResources.GetString("Filestorage.ModuleActivatedCheckBox.Text");
                ModuleActivatedCheckBox.CheckedChanged += new EventHandler(ModuleActivatedCheckBoxCheckedChanged);
                
                //panel container for enabling/disabling all the settings that affect the webweaver normal behavior
                NormalSettingsPanel = new Panel();

                // The CheckedChanged handler is attached before this assignment. When activated is
                // true, the change from the initial unchecked state fires the handler, which reads
                // NormalSettingsPanel. The panel is therefore created just before this line;
                // otherwise a NullReferenceException would end InitPlugin here.
                ModuleActivatedCheckBox.Checked = activated;
                ActivationStatusAtStart = activated;
                
                EnterDescriptionBeforeUploadCheckBox = new CheckBox();
                EnterDescriptionBeforeUploadCheckBox.FlatStyle = FlatStyle.System;
                EnterDescriptionBeforeUploadCheckBox.Location = new System.Drawing.Point(25, 55);
                EnterDescriptionBeforeUploadCheckBox.Size = new System.Drawing.Size(380, 24);
                EnterDescriptionBeforeUploadCheckBox.TabIndex = 1;
                EnterDescriptionBeforeUploadCheckBox.Text = WebweaverResources.GetString("Filestorage.EnterDescriptionBeforeUploadCheckBox.Text");
                EnterDescriptionBeforeUploadCheckBox.Checked = AlwaysEnterFileDescriptionBeforeUpload;

                DeleteNotCleanFoldersCheckBox = new CheckBox();
                DeleteNotCleanFoldersCheckBox.FlatStyle = FlatStyle.System;
                DeleteNotCleanFoldersCheckBox.Location = new System.Drawing.Point(25, 80);
                DeleteNotCleanFoldersCheckBox.Size = new System.Drawing.Size(380, 24);
                DeleteNotCleanFoldersCheckBox.TabIndex = 1;
                DeleteNotCleanFoldersCheckBox.Text = WebweaverResources.GetString("Filestorage.OnlyDeleteCleanFoldersCheckBox.Text");
                // Checked is set before the handler is attached, so building the dialog never
                // shows the confirmation prompt for deleting folders that still hold content.
                DeleteNotCleanFoldersCheckBox.Checked = !OnlyDeleteCleanFolders;
                DeleteNotCleanFoldersCheckBox.CheckedChanged += new EventHandler(OnlyDeleteCleanFoldersCheckBoxChanged);

                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox = new CheckBox();
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.FlatStyle = FlatStyle.System;
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Location = new Point(25, 5);
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Size = new Size(370, 24);
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.TabIndex = 1;
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Text = WebweaverResources.GetString("Filestorage.AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Text");
                // Reads the shared host configuration, not a field of this class. SaveSettings
                // writes the value back there and into this module's settings file.
                AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Checked = WebweaverConfigurationClass.AlwaysAskBeforeAutomaticUploadAfterChange;

                //combo box for selecting how many older versions should be saved after upload of one file
                NumberOfKeepedOldVersionsLabel = new Label();
                NumberOfKeepedOldVersionsLabel.Text = WebweaverResources.GetString("Filestorage.NumberOfKeptOldVersionsLabel.Text");
                // AutoSize is turned on only when osVersion is exactly "Windows"; the reset and
                // folder sync buttons follow the same rule.
                NumberOfKeepedOldVersionsLabel.AutoSize = (WebweaverConfigurationClass.osVersion == "Windows");
                NumberOfKeepedOldVersionsLabel.TextAlign = ContentAlignment.MiddleLeft;
                NumberOfKeepedOldVersionsLabel.Location = new Point(25, 33);
                
                NumberOfKeepedOldVersionsComboBox = new ComboBox();
                NumberOfKeepedOldVersionsComboBox.Width = 140;
                NumberOfKeepedOldVersionsComboBox.Items.Add(WebweaverResources.GetString("Filestorage.NumberOfKeptOldVersionsComboBox.KeepNoVersions.Text"));
                // The item index equals the number of versions kept. Index 0 keeps none, 1 to 10
                // keep that many, and index 11 keeps all, which is stored as -1. A stored value
                // outside -1..11 also selects keep all.
                for (int i=1; i<=10; i++)
                {
                    NumberOfKeepedOldVersionsComboBox.Items.Add(i.ToString());
                }
                NumberOfKeepedOldVersionsComboBox.Items.Add(WebweaverResources.GetString("Filestorage.NumberOfKeptOldVersionsComboBox.KeepAllVersions.Text"));
                // The list holds 12 items: one "keep none", ten numbers and one "keep all".
                // Example: a stored 3 selects the item "3", while a stored -1 or 12 fails the
                // range test and selects the last item.
                if (WebweaverConfigurationClass.NumberOfKeepedOldVersions >= 0 && WebweaverConfigurationClass.NumberOfKeepedOldVersions < NumberOfKeepedOldVersionsComboBox.Items.Count)
                {
                    NumberOfKeepedOldVersionsComboBox.SelectedIndex = WebweaverConfigurationClass.NumberOfKeepedOldVersions;
                }
                else
                {
                    NumberOfKeepedOldVersionsComboBox.SelectedIndex = NumberOfKeepedOldVersionsComboBox.Items.Count-1; //keep all old versions
                }
                NumberOfKeepedOldVersionsComboBox.Location = new Point(400, 30);
                // DropDownList allows only listed items, so the selected index is the only value
                // SaveSettings has to translate.
                NumberOfKeepedOldVersionsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                
                OwnTempPathGroupBox = new GroupBox();
                OwnTempPathGroupBox.Text = WebweaverResources.GetString("Filestorage.OwnTempPathGroupBox.Text");
                OwnTempPathGroupBox.Size = new Size(510, 95);
                OwnTempPathGroupBox.Location = new Point(25, 105);

                SystemPathCheckBox = new CheckBox();
                SystemPathCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
                SystemPathCheckBox.Location = new System.Drawing.Point(10, 15);
                SystemPathCheckBox.Size = new System.Drawing.Size(400, 24);
                // This handler is attached before Checked is set further down. With the standard
                // path in use, it fires then and disables the own-path controls. With the standard
                // path off, no event fires and those controls keep their default enabled state.
                SystemPathCheckBox.CheckedChanged += new EventHandler(SystemPathCheckBoxCheckChanged);
                SystemPathCheckBox.Text = WebweaverResources.GetString("Filestorage.SystemPathCheckBox.Text");

                OwnTempPathTextBox = new TextBox();
                OwnTempPathTextBox.Location = new Point(10, 40);
                OwnTempPathTextBox.Multiline = false;
                OwnTempPathTextBox.Size = new Size(360, 24);

                SelectOwnTempPathButton = new Button();
                SelectOwnTempPathButton.Text = WebweaverResources.GetString("Filestorage.SelectOwnTempPathButton.Text");
                SelectOwnTempPathButton.Location = new Point(375, 40);
                SelectOwnTempPathButton.Size = new Size(120, 23);
                SelectOwnTempPathButton.Click += new System.EventHandler(SelectOwnTemPathButtonClicked);

                SynchronizeFilesCheckBox = new CheckBox();
                SynchronizeFilesCheckBox.Text = WebweaverResources.GetString("Filestorage.SynchronizeFilesCheckBox.Text");
                SynchronizeFilesCheckBox.Location = new Point(10, 65);
                SynchronizeFilesCheckBox.Size = new Size(400, 24);
                // Hidden, and never made visible in this class. Its checked state is still loaded
                // from SynchronizeOwnFilestorageTempPath below.
                SynchronizeFilesCheckBox.Visible = false;
                
                //add all options of ownTempPath
                OwnTempPathGroupBox.Controls.Add(SystemPathCheckBox);
                OwnTempPathGroupBox.Controls.Add(OwnTempPathTextBox);
                OwnTempPathGroupBox.Controls.Add(SelectOwnTempPathButton);
                OwnTempPathGroupBox.Controls.Add(SynchronizeFilesCheckBox);
                
                //init group box options for temp path
                SystemPathCheckBox.Checked = UseStandardTempPath;
                // The own folder is shown only when the standard path is off. With the standard
                // path on, the text box stays empty.
                if (!UseStandardTempPath)
                {
                    OwnTempPathTextBox.Text = OwnTempPath;
                }

                SynchronizeFilesCheckBox.Checked = SynchronizeOwnFilestorageTempPath;

                //reset button
                ResetRiskyFileExtensionsGroupBox = new GroupBox();
                ResetRiskyFileExtensionsGroupBox.Text = WebweaverResources.GetString("Filestorage.ResetRiskyFileExtensionsGroupBox.Text");
                ResetRiskyFileExtensionsGroupBox.Size = new Size(170, 45);
                ResetRiskyFileExtensionsGroupBox.Location = new Point(25, 205);
                
                ResetRiskyFileExtensionsButton = new Button();
                ResetRiskyFileExtensionsButton.Text = WebweaverResources.GetString("Filestorage.ResetRiskyFileExtensionsButton.Text");
                ResetRiskyFileExtensionsButton.AutoSize = (WebweaverConfigurationClass.osVersion == "Windows");
                ResetRiskyFileExtensionsButton.Location = new Point(10, 15);
                ResetRiskyFileExtensionsButton.Click += new EventHandler(ResetRiskyFileExtensionsButtonClicked);
                
                ResetRiskyFileExtensionsGroupBox.Controls.Add(ResetRiskyFileExtensionsButton);
                
                //FolderSyncSettingsDialog button
                FolderSyncSettingsButton = new Button();
                // The caption is a fixed literal rather than a resource lookup, so it does not
                // follow the selected language.
                FolderSyncSettingsButton.Text = "Ordner-Synchronisation";
                FolderSyncSettingsButton.AutoSize = (WebweaverConfigurationClass.osVersion == "Windows");
                FolderSyncSettingsButton.Location = new Point(400, 205);
                
                FolderSyncSettingsButton.Click += new EventHandler(FolderSyncSettingsButtonClick);

                // Calling LogoffPlugin here disposes any open file storage window, resets
                // MainForm's static lists and aborts the transfer threads whenever the screen is
                // not locked. Building the options therefore also resets a running module.
                LogoffPlugin();
                
                //### FileStorage Plugin is MacOS/UNIX enabled
                if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    // The MacOS and UNIX branches are identical. Each disables the temp path
                    // group, forces the description prompt off in both the check box and the
                    // static option, and disables the auto-upload question and the kept-versions
                    // selector.
                    OwnTempPathGroupBox.Enabled = false;
                    
                    ResetRiskyFileExtensionsGroupBox.Size = new Size(195, 45); //enlarge resetbutton because only extension button left
                    
                    EnterDescriptionBeforeUploadCheckBox.Checked = false;
                    EnterDescriptionBeforeUploadCheckBox.Enabled = false;
                    // Together with the unchecked, disabled box, this makes a later SaveSettings
                    // write false for this option on these systems.
                    AlwaysEnterFileDescriptionBeforeUpload = false;

                    //has no meaning at mac os because using standard tempath for uploads
                    AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Enabled = false;
                    
                    //keeping old versions not supported on mac os
                    NumberOfKeepedOldVersionsLabel.Enabled = false;
                    NumberOfKeepedOldVersionsComboBox.Enabled = false;

                }
                //### FileStorage Plugin is MacOS/UNIX enabled
                else if (WebweaverConfigurationClass.osVersion == "UNIX")
                {
                	OwnTempPathGroupBox.Enabled = false;
                    
                    ResetRiskyFileExtensionsGroupBox.Size = new Size(195, 45); //enlarge resetbutton because only extension button left
                    
                    EnterDescriptionBeforeUploadCheckBox.Checked = false;
                    EnterDescriptionBeforeUploadCheckBox.Enabled = false;
                    AlwaysEnterFileDescriptionBeforeUpload = false;

                    //has no meaning at mac os because using standard tempath for uploads
                    AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Enabled = false;
                    
                    //keeping old versions not supported on mac os
                    NumberOfKeepedOldVersionsLabel.Enabled = false;
                    NumberOfKeepedOldVersionsComboBox.Enabled = false;
				}
                
                if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    // These MacOS values replace any window position and size that ReadSettings
                    // loaded from the settings file.
                    XStartPos = 50;
                    YStartPos = 50;
                    XSize = 780;
                    YSize = 600;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Start the plugin
        /// </summary>
        public bool StartPlugin()
        {
            // Each start reruns ReadSettings, so the static options are overwritten with whatever
            // the settings file holds at that moment.
            ConfigurationClass config = ConfigurationClass.WebweaverConfiguration;

            //read webweaver settings
            ReadSettings();

            // The window is reused across stop and start. StopPlugin only hides it; LogoffPlugin
            // disposes it and clears the field.
            if( fileStorageForm == null)
                fileStorageForm = new MainForm();

  			try{
                // Show, Refresh and SetForm run in that order. If any of them throws, the
                // exception is swallowed, FilestoragePluginState keeps its previous value, and
                // StartPlugin still returns true.
                fileStorageForm.Show();
                fileStorageForm.Refresh();

                fileStorageForm.SetForm();

                FilestoragePluginState = true;
			}
			catch(Exception){}

            return true;
        }

        /// <summary>
        /// Stop the plugin
        /// </summary>
        public bool StopPlugin()
        {
          	//sync first
            if (SynchronizeOwnFilestorageTempPath)
			{
          		// With own-path synchronization on, only the synchronization list is saved and no
          		// temporary file is deleted. Otherwise, cleanup runs only when the desktop is
          		// closing, or when it is logging off with the screen not locked.
          		XmlTextWriter xmlStream = null;
          		try
				{   	
				    // Writes one SyncFile element per entry of MainForm.SynchronizeFileList under
				    // a single root element. Each entry's local path, login, file id and save time
				    // are stored as text children, overwriting any earlier file.
				    xmlStream = new XmlTextWriter(WebweaverConfigurationClass.ConfigFileStorePath + "filestorage_syncdata.xml", Encoding.UTF8);

		            xmlStream.Formatting = Formatting.None;
		            xmlStream.WriteStartElement("WebweaverModuleFilestorageSyncdata");
		            xmlStream.WriteString(Environment.NewLine);
          			
            		  
            		for (int i = 0; i< MainForm.SynchronizeFileList.Count; i++ )
            		{
            			SynchronizeFileEntry newSyncFile = MainForm.SynchronizeFileList[i];
            			
						xmlStream.WriteStartElement("SyncFile");
			
						xmlStream.WriteStartElement("LocalPath");
						xmlStream.WriteString(newSyncFile.LocalFilePath);
						xmlStream.WriteEndElement();
						
						xmlStream.WriteStartElement("FilestorageLogin");
						xmlStream.WriteString(newSyncFile.Login);
						xmlStream.WriteEndElement();

						xmlStream.WriteStartElement("FilestorageFileId");
						xmlStream.WriteString(newSyncFile.FileId);
						xmlStream.WriteEndElement();
						
						xmlStream.WriteStartElement("SaveTime");
						xmlStream.WriteString(newSyncFile.SaveTime.ToString());
						xmlStream.WriteEndElement();
						
						xmlStream.WriteEndElement(); // </SyncFile>
					    
					}
            		
					xmlStream.WriteEndElement();
		            xmlStream.Close();
			    }
		        catch(Exception){}
		        finally
		        {
		            // The finally closes the writer on the path where an exception skipped the
		            // Close inside the try.
		            if (xmlStream != null)
		                xmlStream.Close();
		        }
			}
			else if (WebweaverConfigurationClass.WebWeaverDesktopClosing || (Webweaver.MainForm.WebWeaverDesktopLoggingOff && ! WebweaverConfigurationClass.ScreenLocked) ) //only delete open files if real logging off
			{
	            //delete all downloaded files
	            foreach(string file in MainForm.OpenFileList)
	            {	
	            	// The folder is taken before the delete so it can be checked for remaining
	            	// files afterwards.
	            	string parentDirectoryName = Path.GetDirectoryName(file);
	            	
	            	try
	            	{
	            		File.Delete(file);
	            		
	            		// Directory.GetFiles counts only files, so a folder that still holds
	            		// subfolders passes this test. The non-recursive Directory.Delete then
	            		// throws, and the general catch swallows it.
	            		if (Directory.GetFiles(parentDirectoryName).Length == 0) //clean at first
	            			Directory.Delete(Path.GetDirectoryName(file));
	            	}
	            	catch (UnauthorizedAccessException) //clean at second if readonly
	            	{
	            		try
	            		{
							// File.Delete throws UnauthorizedAccessException for a read-only file.
							// Setting the attributes to Archive alone clears ReadOnly, so the
							// second delete can succeed.
							File.SetAttributes(file, FileAttributes.Archive);
		            		File.Delete(file);
		            		
		            		if (Directory.GetFiles(parentDirectoryName).Length == 0) //clean at first
	            				Directory.Delete(Path.GetDirectoryName(file));
	            		}
	            		catch(Exception){}
	            	}
	            	catch(Exception){}
	            }
			
	            // Unlike the loop above, the following deletions share one try. The first failure
	            // therefore skips every later delete, including the per-user folder cleanup.
	            try
				{
	                //delete edited files
	            	if (FileChangeCheck.DeleteFileList != null)
	            	{
		                // DeleteFileList is skipped when null. Each file's folder is removed once
		                // it holds no files.
		                foreach(string file in FileChangeCheck.DeleteFileList)
		                {
							File.Delete(file);
							
							string parentDirectoryName = Path.GetDirectoryName(file);
							
							if (Directory.GetFiles(parentDirectoryName).Length == 0)
								Directory.Delete(parentDirectoryName);
						}
	            	}

	                //delete drag and droped files
                    foreach(string file in MainForm.TempDragedFiles)
	                {
                        // Dragged files may already be gone, so the file and its folder are
                        // checked for existence before deleting.
                        if(File.Exists(file))
							File.Delete(file);
	            		
	            		string parentDirectoryName = Path.GetDirectoryName(file);
	            		
	            		if( Directory.Exists(parentDirectoryName) && Directory.GetFiles(parentDirectoryName).Length == 0 )
	            				Directory.Delete(parentDirectoryName);
					}
				
					//delete existing empty folders of user
					if(Directory.Exists(TempPath+WebweaverResources.directorySeparator+ConfigurationClass.WebweaverConfiguration.username))
					{
						string[] tempDirectories = Directory.GetDirectories(TempPath+WebweaverResources.directorySeparator+ConfigurationClass.WebweaverConfiguration.username);
						
						foreach (string tempDir in tempDirectories)
						{
							string[] tempFiles = Directory.GetFiles(tempDir);
							
							foreach(string tempFile in tempFiles)
							{
								if(File.Exists(tempFile))
									File.Delete(tempFile);
							}
							
							// A subfolder that still has its own subfolders makes Directory.Delete
							// throw here, which ends the remaining cleanup.
							if(Directory.GetFiles(tempDir).Length == 0)
								Directory.Delete(tempDir);
						}
						
						string[] tempRootFiles = Directory.GetFiles(TempPath+WebweaverResources.directorySeparator+ConfigurationClass.WebweaverConfiguration.username);
						
						foreach(string tempRootFile in tempRootFiles)
						{
							if(File.Exists(tempRootFile))
								File.Delete(tempRootFile);
						}

						if(Directory.GetFiles(TempPath+WebweaverResources.directorySeparator+ConfigurationClass.WebweaverConfiguration.username).Length == 0)
							Directory.Delete(TempPath+WebweaverResources.directorySeparator+ConfigurationClass.WebweaverConfiguration.username);
					}
	            }
	            catch(Exception){}
                
	            // Sits outside the try, so the dragged-file list is emptied even when a deletion
	            // above failed.
	            MainForm.TempDragedFiles.Clear();
            }

            if (fileStorageForm != null)
            {
            	// The window is only hidden, so StartPlugin can show it again. DoEvents lets the
            	// hide be processed before StopPlugin returns.
            	fileStorageForm.Hide();
            	Application.DoEvents();
			}
			
            // Reached on every path, including when nothing was saved or deleted; StopPlugin
            // always returns true.
            FilestoragePluginState = false;

            return true;
        }

        public void HandlePluginEvents()
        {
            //no plugin events		
		}

		/// <summary>
        /// Show the plugin settings
        /// </summary>
        public void ShowPluginSettings(ref Panel PluginPanel)
        {
            // The panel geometry is reset on each call. The controls added here are the ones
            // InitPlugin built, so calling this before InitPlugin throws on the null fields.
            PluginPanel.Location = new System.Drawing.Point(0, 0);
            PluginPanel.Name = "PluginPanel";
            PluginPanel.Size = new System.Drawing.Size(598, 300);
            PluginPanel.TabIndex = 0;

            PluginPanel.SuspendLayout();
            PluginPanel.Controls.Add(ModuleActivatedCheckBox);

            //init checkbox for module activation
            ModuleActivatedCheckBox.Checked = activated;

            //there its not allowed to use internal functions, because plugin is not started
            NormalSettingsPanel.Enabled = activated;
            // Enabled only when at least one risky extension is stored.
            ResetRiskyFileExtensionsButton.Enabled = CheckedRiskyFileExtensionsHashtable.Count > 0;

            NormalSettingsPanel.Controls.Add(EnterDescriptionBeforeUploadCheckBox);
            NormalSettingsPanel.Controls.Add(AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox);
            NormalSettingsPanel.Controls.Add(NumberOfKeepedOldVersionsComboBox);
            NormalSettingsPanel.Controls.Add(NumberOfKeepedOldVersionsLabel);
            NormalSettingsPanel.Controls.Add(OwnTempPathGroupBox);
            NormalSettingsPanel.Controls.Add(DeleteNotCleanFoldersCheckBox);
            NormalSettingsPanel.Controls.Add(ResetRiskyFileExtensionsGroupBox);

            // The folder sync button appears only when IsPlusVersion is set; nothing in this class
            // sets that flag.
            if (IsPlusVersion)
            {
                NormalSettingsPanel.Controls.Add(FolderSyncSettingsButton);
            }

            NormalSettingsPanel.Location = new Point(0, 40);
            NormalSettingsPanel.Size = new Size(554, 254);
            
            PluginPanel.Controls.Add(NormalSettingsPanel);
        }

		/// <summary>
		/// Save the plugin settings
		/// </summary>
		public void SavePluginSettings()
		{
			SaveSettings();
		}
   
        /// <summary>
        /// The constructor uses this public wrapper to load the settings file before anything else.
        /// </summary>
        public void ReadPluginSettings()
        {
            ReadSettings();
        }
        
        /// <summary>Destroys all runnable threads and proceses</summary>
		//for exampel before a log off or at the end of a session
		public void LogoffPlugin()
		{
		    //main form dies 1s later if we don't remove it directly because of screenlocking
		    if (!WebweaverConfigurationClass.ScreenLocked)
            {
                // the window of the ended session goes with it: StopPlugin, which the host calls afterwards, no longer reaches it
                if (fileStorageForm != null)
                    fileStorageForm.Dispose();
                // Clearing the field lets the next StartPlugin create a fresh window. The MainForm
                // lists below are replaced with new instances, so code still holding the old list
                // objects keeps their contents. IsLicensed is reset to true, and the file system
                // dictionary is emptied in place.
                fileStorageForm = null;

                //clear file storage handling lists
                MainForm.DownloadedFileSystems = new List<string>();
                MainForm.FileCheckList = new List<ThreadObject>();
                MainForm.OpenFileList = new List<string>();
                MainForm.WindowsFileDescriptionDictionary = new Dictionary<string, string>();
                MainForm.IsLicensed = true;
                MainForm.AllFileSystemsDictionary.Clear();

                //kill download on the other hand ....
                try
                {
                    //download
                    if (DownloadThread.downloadThread != null)
                    {
                        // Both aborts share one try, so an exception from the download abort skips
                        // the upload part. Each queue is cleared, and its thread field set to
                        // null, only after its Abort returned.
                        DownloadThread.downloadThread.Abort();
                        DownloadThread.UnhandledDownloads.Clear();
                        DownloadThread.downloadThread = null;
                    }

                    if (UploadThread.SingleUploadThread != null)
                    {
                        UploadThread.SingleUploadThread.Abort();
                        UploadThread.UnhandledUploads.Clear();
                        UploadThread.SingleUploadThread = null;
                    }
                }
                catch (Exception)
                {
                }
            }
		}

		#region private static functions
		//Options Dialog Events
		public static void SaveSettings() 
		{
			// These assignments sit outside the try below, so a null control, such as when
			// InitPlugin was never run, throws before anything is written. The exception then
			// propagates to the caller.
			activated = ModuleActivatedCheckBox.Checked;
			
			AlwaysEnterFileDescriptionBeforeUpload = EnterDescriptionBeforeUploadCheckBox.Checked;

			WebweaverConfigurationClass.AlwaysAskBeforeAutomaticUploadAfterChange = AlwaysAskBeforeAutomaticUploadAfterChangeCheckBox.Checked;

            OnlyDeleteCleanFolders = !DeleteNotCleanFoldersCheckBox.Checked;

            //save how many old versions should be uploaded on automatic upload after edit
            try
            {
                // Example: index 0 stores 0 and index 4 stores 4, while the last index, 11, stores
                // -1 for keeping all versions. If reading the combo box throws, 0 is stored
                // instead.
                WebweaverConfigurationClass.NumberOfKeepedOldVersions = NumberOfKeepedOldVersionsComboBox.SelectedIndex;
                if (WebweaverConfigurationClass.NumberOfKeepedOldVersions == NumberOfKeepedOldVersionsComboBox.Items.Count-1)
                {
                    WebweaverConfigurationClass.NumberOfKeepedOldVersions = -1;
                }
            }
            catch (Exception)
            {
                WebweaverConfigurationClass.NumberOfKeepedOldVersions = 0;
            }
						
			// UseStandardTempPath is set first, so TempPath on the next lines already resolves to
			// the system folder. OwnTempPath then holds that full system path rather than an empty
			// string.
			UseStandardTempPath = SystemPathCheckBox.Checked;
			if (SystemPathCheckBox.Checked)
			{
				OwnTempPath = PluginClass.TempPath;
				SynchronizeOwnFilestorageTempPath = SynchronizeFilesCheckBox.Checked;
			}
			else
				OwnTempPath = OwnTempPathTextBox.Text;
			
			XmlTextWriter xmlStream = null;
			try
			{
				// XmlTextWriter creates or overwrites filestorage_module.xml in
				// ConfigFileStorePath. Formatting is None, so the explicit Environment.NewLine
				// text after each element keeps one option per line.
				xmlStream = new XmlTextWriter(WebweaverConfigurationClass.ConfigFileStorePath+"filestorage_module.xml",Encoding.UTF8);
	
				xmlStream.Formatting = Formatting.None;
				xmlStream.WriteStartElement("WebweaverModuleSettings");
				xmlStream.WriteString(Environment.NewLine);
				
				xmlStream.WriteStartElement("PluginName");
				xmlStream.WriteString(nameOfPlugin);
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);

				xmlStream.WriteStartElement("ModuleActivated");
				// Booleans are lowercased because ReadSettings compares the lowercased text with
				// "true".
				xmlStream.WriteString(activated.ToString().ToLower());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);

				xmlStream.WriteStartElement("FileListViewMode");
				xmlStream.WriteString(FileListViewMode.ToLower());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);
				
				xmlStream.WriteStartElement("AlwaysEnterFileDescriptionBeforeUpload");
				xmlStream.WriteString(AlwaysEnterFileDescriptionBeforeUpload.ToString().ToLower());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);

				xmlStream.WriteStartElement("OnlyDeleteCleanFolders");
				xmlStream.WriteString(OnlyDeleteCleanFolders ? "true" : "false");
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);

				xmlStream.WriteStartElement("AlwaysAskBeforeAutomaticUploadAfterChange");
				xmlStream.WriteString(WebweaverConfigurationClass.AlwaysAskBeforeAutomaticUploadAfterChange ? "true" : "false");
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);

                xmlStream.WriteStartElement("NumberOfKeptOldFileVersionsAtAutomaticUpload");
				xmlStream.WriteString(WebweaverConfigurationClass.NumberOfKeepedOldVersions.ToString());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);
				
				xmlStream.WriteStartElement("UseStandardTempPath");
				xmlStream.WriteString(UseStandardTempPath.ToString().ToLower());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);
				
				// The own folder is written from the text box, which SaveSettings has also copied
				// to OwnTempPath above.
				if (!UseStandardTempPath)
				{
					xmlStream.WriteStartElement("OwnTempPath");
					xmlStream.WriteString(OwnTempPathTextBox.Text);
					xmlStream.WriteEndElement();
					xmlStream.WriteString(Environment.NewLine);

					xmlStream.WriteStartElement("SynchronizeOwnTempPath");
					xmlStream.WriteString(SynchronizeOwnFilestorageTempPath.ToString().ToLower());
					xmlStream.WriteEndElement();
					xmlStream.WriteString(Environment.NewLine);
				}
				
				xmlStream.WriteStartElement("ActiveXXPos");
				xmlStream.WriteString(XStartPos.ToString());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);
				
				xmlStream.WriteStartElement("ActiveXYPos");
				xmlStream.WriteString(YStartPos.ToString());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);
				
				xmlStream.WriteStartElement("ActiveXXSize");
				xmlStream.WriteString(XSize.ToString());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);
				
				xmlStream.WriteStartElement("ActiveXYSize");
				xmlStream.WriteString(YSize.ToString());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);
				
				xmlStream.WriteStartElement("LastSplitterPosition");
				// Only the vertical splitter position is saved, under LastSplitterPosition, which
				// ReadSettings loads into lastSplitterPositionVertical.
				xmlStream.WriteString(LastSplitterPositionVertical.ToString());
				xmlStream.WriteEndElement();
				xmlStream.WriteString(Environment.NewLine);

                xmlStream.WriteStartElement("UseFolderSync");
                // ReadSettings reads this with Convert.ToBoolean, which accepts the lowercase
                // text.
                xmlStream.WriteString(UseFolderSync.ToString().ToLower());
                xmlStream.WriteEndElement();
                xmlStream.WriteString(Environment.NewLine);

				/* start special zone with more than one xml element */

                xmlStream.WriteStartElement("CheckedRiskyFileExtensions");
                xmlStream.WriteString(Environment.NewLine);

                // Each dictionary entry becomes a RiskyExtension element with Extension and
                // OpenInFilestorage children, the value lowercased. ReadSettings drops any pair in
                // which either text is empty.
                foreach (string extension in CheckedRiskyFileExtensionsHashtable.Keys)
                {
                    xmlStream.WriteStartElement("RiskyExtension");
                    xmlStream.WriteStartElement("Extension");
                    xmlStream.WriteString(extension);
                    xmlStream.WriteEndElement();

                    xmlStream.WriteStartElement("OpenInFilestorage");
                    xmlStream.WriteValue(CheckedRiskyFileExtensionsHashtable[extension].ToLower());
                    xmlStream.WriteEndElement();
                    
                    xmlStream.WriteEndElement(); // </RiskyExtension>
                    xmlStream.WriteString(Environment.NewLine);
                }

                xmlStream.WriteEndElement(); //</CheckedRiskyFileExtensions>
                xmlStream.WriteString(Environment.NewLine); 
		        
		        /* end special zone with more than one xml element */

                //global close element
                xmlStream.WriteEndElement();
                // Any exception after the writer was opened is swallowed, and the file keeps
                // whatever had been written up to that point.
                xmlStream.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (xmlStream != null)
                    xmlStream.Close();
            }
		}
		
		/// <summary>Read the filestoragePlugin specific settings from
        /// an XML formatted file.</summary>
		public static void ReadSettings()
		{
			//try reading the settings
			XmlTextReader xmlStream = null;
			try
			{
				// Elements are handled in document order. A later element of the same name
				// overrides an earlier one, and a missing element leaves the current static value,
				// default included, in place.
				xmlStream = new XmlTextReader(WebweaverConfigurationClass.ConfigFileStorePath+"filestorage_module.xml");
				// With no resolver, the reader does not fetch external resources referenced by the
				// file.
				xmlStream.XmlResolver = null;
		
				while(xmlStream.Read())
				{
					if(xmlStream.NodeType == XmlNodeType.Element)
					{
						if(xmlStream.LocalName == "ModuleActivated")
							activated = (xmlStream.ReadString().ToLower() == "true");
						
						if(xmlStream.LocalName == "FileListViewMode")
							FileListViewMode = xmlStream.ReadString();
						
						if(xmlStream.LocalName == "AlwaysEnterFileDescriptionBeforeUpload")
							AlwaysEnterFileDescriptionBeforeUpload = (xmlStream.ReadString().ToLower() == "true");

						if (xmlStream.LocalName == "AlwaysAskBeforeAutomaticUploadAfterChange")
							WebweaverConfigurationClass.AlwaysAskBeforeAutomaticUploadAfterChange = (xmlStream.ReadString().ToLower() == "true");

                        // Convert.ToInt32 throws on text that is not a number. The catch below
                        // then ends reading and keeps the values read up to that point; the same
                        // holds for the window position and size elements.
                        if (xmlStream.LocalName == "NumberOfKeptOldFileVersionsAtAutomaticUpload")
                            WebweaverConfigurationClass.NumberOfKeepedOldVersions = Convert.ToInt32(xmlStream.ReadString());
						
						if (xmlStream.LocalName == "OnlyDeleteCleanFolders")
							OnlyDeleteCleanFolders = xmlStream.ReadString().ToLower() == "true";


						if(xmlStream.LocalName == "UseStandardTempPath")
							UseStandardTempPath = xmlStream.ReadString().ToLower() == "true";
						
						// This test runs for every element, not only for OwnTempPath. While
						// UseStandardTempPath is true, ownTempPath is cleared again on each
						// element. SaveSettings writes UseStandardTempPath before OwnTempPath, so
						// the flag is already known when the own path is reached.
						if (! UseStandardTempPath)
						{
							if (xmlStream.LocalName == "OwnTempPath")
							{
								ownTempPath = xmlStream.ReadString();
							}
							if (xmlStream.LocalName == "SynchronizeOwnTempPath")
								SynchronizeOwnFilestorageTempPath = xmlStream.ReadString().ToLower() == "true";
						}
						else
							ownTempPath = string.Empty;

						if(xmlStream.LocalName == "ActiveXXPos")
							XStartPos = Convert.ToInt32(xmlStream.ReadString());
					
						if(xmlStream.LocalName == "ActiveXYPos")
							YStartPos = Convert.ToInt32(xmlStream.ReadString());
						
						if(xmlStream.LocalName == "ActiveXXSize")
							XSize = Convert.ToInt32(xmlStream.ReadString());
					
						if(xmlStream.LocalName == "ActiveXYSize")
							YSize = Convert.ToInt32(xmlStream.ReadString());
						
						if(xmlStream.LocalName == "LastSplitterPosition")
							lastSplitterPositionVertical = Convert.ToInt32(xmlStream.ReadString());

                        if (xmlStream.LocalName == "UseFolderSync")
                            UseFolderSync = Convert.ToBoolean(xmlStream.ReadString());

                        if (xmlStream.LocalName == "CheckedRiskyFileExtensions")
						{
                            // ReadSubtree limits the inner reader to this element. The dictionary
                            // is emptied first, so the file replaces the stored pairs rather than
                            // adding to them.
                            XmlReader xmlSubBookmarks = xmlStream.ReadSubtree();
						
							CheckedRiskyFileExtensionsHashtable.Clear();

                            string riskyFileExtension = string.Empty, riskyFileExtensionSettingOpenOutsideFilestorageString = string.Empty;

                            //read subtree of risky extensions
							while(xmlSubBookmarks.Read())
							{
								if(xmlSubBookmarks.NodeType == XmlNodeType.Element && xmlSubBookmarks.LocalName == "RiskyExtension")
								{
                                    // Within one RiskyExtension, the last Extension and
                                    // OpenInFilestorage texts found are the ones kept.
                                    XmlReader xmlSubBookmark = xmlSubBookmarks.ReadSubtree();
									while(xmlSubBookmark.Read())
									{
										if(xmlSubBookmark.LocalName == "Extension")
										{
											riskyFileExtension = xmlSubBookmark.ReadString();
										}
										if(xmlSubBookmark.LocalName == "OpenInFilestorage")
										{		riskyFileExtensionSettingOpenOutsideFilestorageString = xmlSubBookmark.ReadString(); }
									}
									
									// A pair is added only when both texts are non-empty. A
									// duplicate extension makes Dictionary.Add throw, which ends
									// all reading through the outer catch.
									if (riskyFileExtension != string.Empty && riskyFileExtensionSettingOpenOutsideFilestorageString != string.Empty)
									{
										CheckedRiskyFileExtensionsHashtable.Add(riskyFileExtension, riskyFileExtensionSettingOpenOutsideFilestorageString);
										riskyFileExtension = string.Empty;
                                        riskyFileExtensionSettingOpenOutsideFilestorageString = string.Empty;
									}
									
								}
							}
						}
					}
				}
				
				xmlStream.Close();
			}
			catch(Exception)
			{
                // Every read failure lands here, including a missing settings file. Only on MacOS
                // are the window and description defaults applied; elsewhere the statics keep
                // whatever was set before the failure.
                if (WebweaverConfigurationClass.osVersion == "MacOS")
                {
                    XStartPos = 50;
                    YStartPos = 50;
                    XSize = 780;
                    YSize = 600;
                    AlwaysEnterFileDescriptionBeforeUpload = false;
                }
			}
			finally
			{
				if (xmlStream != null)
					xmlStream.Close();
			}
		}

        //enables/disables normal setting panel if activiation state changed
   		private void ModuleActivatedCheckBoxCheckedChanged(object sender, EventArgs e)
        {
   			// Enables or disables every option inside the panel at once. The activation check box
   			// sits outside the panel, so it stays usable.
   			NormalSettingsPanel.Enabled = ModuleActivatedCheckBox.Checked;
        }

        //enables/disables textbox and buttons if inherit temp path option is disabled
        private void SystemPathCheckBoxCheckChanged(object sender, System.EventArgs e)
        {
            // The three own-path controls are enabled exactly when the system temp folder is not
            // used.
            OwnTempPathTextBox.Enabled = !SystemPathCheckBox.Checked;
            SelectOwnTempPathButton.Enabled = !SystemPathCheckBox.Checked;
            SynchronizeFilesCheckBox.Enabled = !SystemPathCheckBox.Checked;

            if (SystemPathCheckBox.Checked)
            {
                // Emptying the text means that switching back to an own folder starts with a blank
                // path, and SaveSettings would store that empty text if the box were unchecked
                // again without choosing a folder.
                OwnTempPathTextBox.Text = string.Empty;
            }
        }

        //start save dialog to select temp path
        private void SelectOwnTemPathButtonClicked(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folderBrowserForm = new FolderBrowserDialog();
            folderBrowserForm.ShowNewFolderButton = true;
            // Browsing starts in the user's Personal folder. The chosen path reaches the settings
            // file only when SaveSettings runs.
            folderBrowserForm.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            
            if (folderBrowserForm.ShowDialog() == DialogResult.OK)
            {
                OwnTempPathTextBox.Text = folderBrowserForm.SelectedPath;
            }
        }

        //remove all risky file extension settings from list
        private void ResetRiskyFileExtensionsButtonClicked(object sender, System.EventArgs e)
        {
            CheckedRiskyFileExtensionsHashtable.Clear();

			// SaveSettings writes every option from the current control states, not only the
			// emptied extension list. Any other unsaved changes in the dialog are therefore saved
			// too.
			SaveSettings();
			
			MessageBox.Show(WebweaverResources.GetString("Filestorage.RiskyFileExtensionsResetDone.Text"),WebweaverResources.GetString("Filestorage.RiskyFileExtensionsResetDone.Title"),MessageBoxButtons.OK,MessageBoxIcon.Information);
            
			ResetRiskyFileExtensionsButton.Enabled = false;
        }

        private void OnlyDeleteCleanFoldersCheckBoxChanged(object sender, EventArgs e)
        {
            // Only checking the box asks for confirmation. Answering No unchecks it, which raises
            // this handler again with Checked false, so no second prompt appears.
            if (DeleteNotCleanFoldersCheckBox.Checked == true)
            {
                if (MessageBox.Show(WebweaverResources.GetString("Filestorage.DoYouReallyWantToDeleteUncleanFolders.Text"),
                    WebweaverResources.GetString("Filestorage.DoYouReallyWantToDeleteUncleanFolders.Title"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    DeleteNotCleanFoldersCheckBox.Checked = false;
            }
        }

        private void FolderSyncSettingsButtonClick(object sender, EventArgs e)
        {
            FolderSyncSettingsStart fsSettingsWindow = new FolderSyncSettingsStart();

            // Shown modally; this class reads nothing back from the dialog.
            fsSettingsWindow.ShowDialog();
        }


		#endregion
	}
}
