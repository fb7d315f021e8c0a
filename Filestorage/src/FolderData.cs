namespace Filestorage {
	using System.Collections.Generic;
	using MideTec;
	
	/// <summary>
	/// The FolderData Class stores a complete Folder Structure to access the files of a folder
	/// </summary>
	public class FolderData {
		/// <summary>
		/// Signalize if current Folder was read
		/// </summary>
		public bool IsReaded { get; set;}
		
		/// <summary>
		/// The Sync of the folder is enabled
		/// </summary>
		public bool IsSychonised { get; set;}
		
		/// <summary>
		/// Name of the Folder
		/// </summary>
		/// <value>
		/// The folder name.
		/// </value>
		public string FolderName { get; set;}
		
		/// <summary>
		/// Access to Login of  Folder
		/// </summary>
		/// <value>
		/// The login of current folder.
		/// </value>
		public string Login { 
			// Returns an empty string instead of null, both when no folder entry is set and when
			// its login is null.
			get{
				if(FolderInformation == null){
					return string.Empty;
				}
				if(string.IsNullOrEmpty(FolderInformation.Login)){
					return string.Empty;
				}
				return FolderInformation.Login;
			}
		}
		
		/// <summary>
		/// The current File Entries.
		/// </summary>
		/// <value>
		/// The file entries.
		/// </value>
		public Dictionary<string, FileEntry> FileEntries { get; set;}
		
		/// <summary>
		/// The Folder entries of the this folder
		/// </summary>
		/// <value>
		/// The folder entries.
		/// </value>
		public Dictionary<string, FolderData> FolderDataEntries { get; set;}
		
		/// <summary>
		/// Folder Inforamtions of Folder
		/// </summary>
		/// <value>
		/// The folder information.
		/// </value>
		public FolderEntry FolderInformation{get;set;}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="FolderData"/> class.
		/// </summary>
		public FolderData() {
			// Both constructors call Init so the dictionaries are never null after construction.
			Init();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="FolderData"/> class.
		/// </summary>
		/// <param name='folderEntry'>
		/// Folder entry.
		/// </param>
		public FolderData(FolderEntry folderEntry) {
			Init();
			// FolderInformation is set after Init; a null folderEntry is accepted and makes Login
			// empty.
			FolderInformation = folderEntry;
		}	
		
		/// <summary>
		/// Init Class		
		/// </summary>
		private void Init()
		{
			FolderName = string.Empty;
			FileEntries = new Dictionary<string, FileEntry>();
			FolderDataEntries = new Dictionary<string, FolderData>();
		}
		
		/// <summary>
		/// Makes an Copy of the current class
		/// </summary>
		/// <returns>
		/// A copy of <see cref="FolderData"/>
		/// </returns>
		public FolderData Copy() {
			// The copy shares FolderInformation and both dictionaries with this instance, so
			// adding or removing entries in the copy also changes the original.
			FolderData folderDataTemp;
			folderDataTemp = new FolderData();
			// IsSychonised is not carried over and is false in the copy.
			folderDataTemp.IsReaded = IsReaded;
			folderDataTemp.FolderInformation = this.FolderInformation;
			folderDataTemp.FolderName = FolderName;
			folderDataTemp.FileEntries = FileEntries;
			folderDataTemp.FolderDataEntries = FolderDataEntries;
			return folderDataTemp;
		}
	}
}
