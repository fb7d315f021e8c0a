/*
 * Represents one node of a folder tree: flags, a name, its files, child nodes and a FolderEntry
 * that supplies the login.
 */
using System;
using System.Collections.Generic;

namespace Panel
{
    public class FolderData
    {
        public Boolean IsRoot { get; set; }

        public Boolean IsReaded { get; set; }

        public Boolean IsSychonised { get; set; }

        public String FolderName { get; set; }

        /// <summary>
        /// Falls back to an empty string when FolderInformation is null or has no login, so callers
        /// never get null.
        /// </summary>
        public String Login
        {
            get
            {
                if (FolderInformation == null) return String.Empty;
                else if (String.IsNullOrEmpty(FolderInformation.Login)) return String.Empty;
                else return FolderInformation.Login;
            }
        }

        public List<FileEntry> FileEntries { get; set; }

        public List<FolderData> FolderEntries { get; set; }

        public FolderEntry FolderInformation { get; set; }

        //Constructor
        public FolderData()
        {
            Init();
        }

        /// <summary>
        /// Shallow copy: both lists and FolderInformation are shared with the source, so adding to
        /// one copy's FileEntries changes the other's; IsRoot and IsSychonised are not copied and
        /// stay false.
        /// </summary>
        public FolderData Copy()
        {
            FolderData retVal = new FolderData();
            retVal.IsReaded = IsReaded;
            retVal.FolderInformation = FolderInformation;
            retVal.FolderName = FolderName;
            retVal.FileEntries = FileEntries;
            retVal.FolderEntries = FolderEntries;

            return retVal;
        }

        //PRIVATE METHODS

        private void Init()
        {
            FolderName = String.Empty;
            FileEntries = new List<FileEntry>();
            FolderEntries = new List<FolderData>();
        }
    }
}
