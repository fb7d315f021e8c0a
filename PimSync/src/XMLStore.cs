/*
 * Keeps the pairs of server and PIM entry ids that sync has linked, in one XML file per user. All
 * state is static, so every instance shares one file handle and one cached list.
 * SetPathToDataBaseFile opens and locks the file, ReadAllEntries parses it once into the cache,
 * and the query, insert and delete methods work only on that cache, with inserts and deletes
 * setting changesMade. WriteDataBaseFile writes the cache back and then releases or relocks the
 * file; nothing reaches disk before that.
 */
namespace PimSync {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    #region using

    using static PriveTix.ConfigurationClass;
    using MideTec;

    #endregion

    #region public class XMLStore

    /// <summary>
    /// Keeps the list of synchronised entries in an XML file.
    /// </summary>
    public class XMLStore
    {
        #region Variables

        #region bool entrysRead

        /// <summary>
        /// True once the cache reflects the file, or a failed parse; SetPathToDataBaseFile and an
        /// unlocked write clear it so the next read parses again.
        /// </summary>
        private static bool entrysRead = false;

        #endregion

        #region string filePath

        /// <summary>
        /// Each user login gets its own entries file; SetPathToDataBaseFile sets the name from the
        /// configured username at every login.
        /// </summary>
        public static string filePath = WebweaverConfigurationClass.ConfigFileStorePath + "pimsync_entries_" + WebweaverConfiguration.username + ".xml";

        #endregion

        #region bool changesMade

        /// <summary>
        /// Set by every insert and delete, even one that removes nothing; only a successful write
        /// clears it.
        /// </summary>
        private static bool changesMade = false;

        #endregion

        #region FileStream dbFileStream

        /// <summary>
        /// The handle opened by SetPathToDataBaseFile or by a locking write; both write paths
        /// dispose it first so the file can be rewritten.
        /// </summary>
        private static FileStream dbFileStream = null;

        #endregion

        #region List<SyncDataBaseEntry> allCurrentEntries

        /// <summary>
        /// The cache all queries and edits work on. Delete methods swap in a new list, so a list
        /// obtained earlier from ReadAllEntries sees later inserts but not later deletes.
        /// </summary>
        private static List<SyncDataBaseEntry> allCurrentEntries = new List<SyncDataBaseEntry>();

        #endregion

        #endregion

        #region Methods

        #region public static bool SetPathToDataBaseFile

        /// <summary>
        /// Sets the path to the file of the logged in user, opens it for read and write and lets
        /// other processes read it, creating the file if it is missing. Returns false if it cannot
        /// be opened or locked, for example when another handle or program holds it. Clearing entrysRead makes the next read parse the file again.
        /// </summary>
        public static bool SetPathToDataBaseFile()
        {
            try {
                filePath = WebweaverConfigurationClass.ConfigFileStorePath + "pimsync_entries_" + WebweaverConfiguration.username + ".xml";
                FileStream stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                try {
                    // shows the database as used to another running program too (see FileLock)
                    stream.Lock(FileLock.LockedByte, 1);
                }
                catch (IOException) {
                    // The stream is assigned to dbFileStream only after the lock succeeds, so a
                    // failed lock leaves dbFileStream as it was before the call.
                    stream.Dispose();
                    return false;
                }
                dbFileStream = stream;
                entrysRead = false;
                return true;
            }
            catch (Exception) {
                // Any other failure, such as a missing folder or denied access, also returns false
                // with dbFileStream unchanged.
                return false;
            }
        }

        #endregion

        #region public List<SyncDataBaseEntry> ReadAllEntries()

        /// <summary>
        /// Parses the file once per open; later calls return the cached list itself until
        /// entrysRead is cleared.
        /// </summary>
        public List<SyncDataBaseEntry> ReadAllEntries()
        {
            List<SyncDataBaseEntry> allEntriesRead = new List<SyncDataBaseEntry>();
            if (entrysRead == true) {
                return allCurrentEntries;
            }
            try {
                // Without an open handle the cache is returned as is and entrysRead stays false,
                // so a read after SetPathToDataBaseFile will still parse.
                if (dbFileStream == null) {
                    return allCurrentEntries;
                }
                // Reads from the handle's current position, which right after
                // SetPathToDataBaseFile is the start of the file.
                XmlTextReader reader = new XmlTextReader(dbFileStream);
                // With no resolver, external DTDs and entities are not fetched.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    // Only detect start elements.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "SyncEntry")
                        {
                            // ReadSubtree confines the inner loop to one SyncEntry, so the outer
                            // reader resumes after its end tag.
                            XmlReader inner = reader.ReadSubtree();
                            SyncDataBaseEntry loadedEntry = new SyncDataBaseEntry();
                            while (inner.Read())
                            {
                                // Child names are matched by local name only; unknown names are
                                // skipped, and a name given twice keeps the last value.
                                try {
                                if (inner.LocalName == "CreatedUserLogin") {
                                    loadedEntry.CreatedUserLogin = inner.ReadString();
                                }
                                else if (inner.LocalName == "SyncItemType") {
                                    // The type is stored as the enum number, so "3" becomes
                                    // TaskEntry; the cast does not check that the number is a
                                    // defined member.
                                    int synctype = Convert.ToInt32(inner.ReadString());
                                    loadedEntry.SyncItemType = (SyncObjectType)synctype;
                                }
                                else if (inner.LocalName == "ServerLogin") {
                                    loadedEntry.ServerLogin = inner.ReadString();
                                }
                                else if (inner.LocalName == "ServerEntryId") {
                                    loadedEntry.ServerEntryId = inner.ReadString();
                                }
                                else if (inner.LocalName == "ServerCreationTime") {
                                    // Dates are parsed with the current culture, as
                                    // WriteDataBaseFile formats them with DateTime.ToString;
                                    // reading only round-trips under the same culture, and text
                                    // that cannot be parsed leaves the field at its default.
                                    loadedEntry.ServerCreationTime = Convert.ToDateTime(inner.ReadString());
                                }
                                else if (inner.LocalName == "ServerModificationTime") {
                                    loadedEntry.ServerModificationTime = Convert.ToDateTime(inner.ReadString());
                                }
                                else if (inner.LocalName == "PIMEntryId") {
                                    loadedEntry.PIMEntryId = inner.ReadString();
                                }
                                else if (inner.LocalName == "PIMCreationTime") {
                                    loadedEntry.PIMCreationTime = Convert.ToDateTime(inner.ReadString());
                                }
                                else if (inner.LocalName == "PIMModificationTime") {
                                    loadedEntry.PIMModificationTime = Convert.ToDateTime(inner.ReadString());
                                }
                                else if (inner.LocalName == "NoChangeSet") {
                                    // Any text other than "0" counts as set, an empty element
                                    // included.
                                    loadedEntry.NoChange = (inner.ReadString() != "0");
                                }
                                }
                                catch (FormatException) {
                                    // A value that cannot be parsed leaves that field at its default.
                                }
                                catch (OverflowException) {
                                }
                            }
                            // An entry is added even when none of its fields parsed.
                            allEntriesRead.Add(loadedEntry);
                        }
                    }
                }
            }
            catch (Exception) {
                // A malformed file throws away every entry, including the ones already parsed.
                allEntriesRead = new List<SyncDataBaseEntry>();
            }
            // Cache and flag are set even after a failed parse, so a malformed file reads as empty
            // until the path is set again.
            allCurrentEntries = allEntriesRead;
            entrysRead = true;
            return allEntriesRead;
        }

        #endregion

        #region public List<SyncDataBaseEntry> ReadAllEntriesForObjectType(SyncObjectType objectType)

        /// <summary>
        /// Filters the cache by type, parsing first if needed; the result is a new list, so adding
        /// to or removing from it leaves the cache alone.
        /// </summary>
        public List<SyncDataBaseEntry> ReadAllEntriesForObjectType(SyncObjectType objectType)
        {
            List<SyncDataBaseEntry> allEntriesRead = new List<SyncDataBaseEntry>();
            if (!entrysRead) {
                ReadAllEntries();
            }
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                if (db.SyncItemType == objectType) {
                    allEntriesRead.Add(db);
                }
            }
            return allEntriesRead;
        }

        #endregion

        #region public List<SyncDataBaseEntry> ReadAllEntriesForObjectTypeAndLogin(SyncObjectType objectType, String login)

        /// <summary>
        /// Also requires the server login to match, with case-sensitive string equality.
        /// </summary>
        public List<SyncDataBaseEntry> ReadAllEntriesForObjectTypeAndLogin(SyncObjectType objectType, String login)
        {
            List<SyncDataBaseEntry> allEntriesRead = new List<SyncDataBaseEntry>();
            if (!entrysRead) {
                ReadAllEntries();
            }
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                if ((db.SyncItemType == objectType) && (db.ServerLogin == login)) {
                    allEntriesRead.Add(db);
                }
            }
            return allEntriesRead;
        }

        #endregion

        #region public bool InsertSyncEntry(string actualUserLogin, SyncObjectType syncType, string serverLogin, string serverEntryId, string serverCreationTime, string serverModificationTime, string pimEntryId, string pimCreationTime, string pimModificationTime)

        /// <summary>
        /// Dates arrive as text and go through Convert.ToDateTime: null gives DateTime.MinValue,
        /// and text that is not a date throws FormatException before anything is added. NoChange
        /// keeps its default. No lookup for an existing entry with the same ids is made, so
        /// repeated calls add duplicates.
        /// </summary>
        public bool InsertSyncEntry(
            string actualUserLogin,
            SyncObjectType syncType,
            string serverLogin,
            string serverEntryId,
            string serverCreationTime,
            string serverModificationTime,
            string pimEntryId,
            string pimCreationTime,
            string pimModificationTime
            )
        {
            SyncDataBaseEntry dbEntry = new SyncDataBaseEntry();
            dbEntry.CreatedUserLogin = actualUserLogin;
            dbEntry.ServerLogin = serverLogin;
            dbEntry.SyncItemType = syncType;
            dbEntry.ServerEntryId = serverEntryId;
            dbEntry.ServerCreationTime = Convert.ToDateTime(serverCreationTime);
            dbEntry.ServerModificationTime = Convert.ToDateTime(serverModificationTime);
            dbEntry.PIMEntryId = pimEntryId;
            dbEntry.PIMCreationTime = Convert.ToDateTime(pimCreationTime);
            dbEntry.PIMModificationTime = Convert.ToDateTime(pimModificationTime);
            allCurrentEntries.Add(dbEntry);
            changesMade = true;
            return true;
        }

        #endregion

        #region public bool InsertSyncEntries(List<SyncDataBaseEntry> newEntries)

        /// <summary>
        /// Adds the given entries as they are, without checks; a null list throws before
        /// changesMade is set.
        /// </summary>
        public bool InsertSyncEntries(List<SyncDataBaseEntry> newEntries)
        {
            foreach (SyncDataBaseEntry db in newEntries) {
                allCurrentEntries.Add(db);
            }
            changesMade = true;
            return true;
        }

        #endregion

        #region public List<SyncDataBaseEntry> GetAllEntriesForServerLogin(String serverLogin)

        /// <summary>
        /// Works only on the cache and does not trigger a read, so ReadAllEntries must run first or
        /// the result may be empty.
        /// </summary>
        public List<SyncDataBaseEntry> GetAllEntriesForServerLogin(String serverLogin)
        {
            List<SyncDataBaseEntry> allEntriesRead = new List<SyncDataBaseEntry>();
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                if (db.ServerLogin == serverLogin) {
                    allEntriesRead.Add(db);
                }
            }
            return allEntriesRead;
        }

        #endregion

        #region public bool DeleteAllEntriesWithOutlookId(string pimEntryId, string serverLogin, string currentLogin)

        public bool DeleteAllEntriesWithOutlookId(string pimEntryId, string serverLogin, string currentLogin)
        {
            // Have to change list because of the return value is accessed somewhere in a foreach loop
            // so there must not be something added or changed during
            // the time that the foreach loop is executed
            //
            List<SyncDataBaseEntry> newList = new List<SyncDataBaseEntry>();
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                // An entry is dropped only when PIM id, server login and creating login all match;
                // an entry with the same PIM id under another server login stays. The type is not
                // checked, so matching entries of every kind go.
                if (!((db.PIMEntryId == pimEntryId) && (db.ServerLogin == serverLogin) && (db.CreatedUserLogin == currentLogin))) {
                    newList.Add(db);
                }
            }
            allCurrentEntries = newList;
            changesMade = true;
            return true;
        }

        #endregion

        #region public bool DeleteAllEntriesForLoginAndObjectType(string serverLogin, string objectType, string currentLogin)

        public bool DeleteAllEntriesForLoginAndObjectType(string serverLogin, string objectType, string currentLogin)
        {
            // Have to change list because of the return value is accessed somewhere in a foreach loop
            // so there must not be something added or changed during
            // the time that the foreach loop is executed
            //
            List<SyncDataBaseEntry> newList = new List<SyncDataBaseEntry>();
            SyncObjectType objectSyncType = SyncObjectType.AddressEntry;
            // Maps the text to a type; any other text, such as "contacts", keeps the initial
            // AddressEntry.
            switch (objectType) {
                case "address":
                    objectSyncType = SyncObjectType.AddressEntry;
                    break;
                case "calendar":
                    objectSyncType = SyncObjectType.CalendarEntry;
                    break;
                case "notes":
                    objectSyncType = SyncObjectType.NotesEntry;
                    break;
                case "tasks":
                    objectSyncType = SyncObjectType.TaskEntry;
                    break;
            }
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                if (!((db.ServerLogin == serverLogin) && (db.CreatedUserLogin == currentLogin) && (db.SyncItemType == objectSyncType))) {
                    newList.Add(db);
                }
            }
            allCurrentEntries = newList;
            changesMade = true;
            return true;
        }

        #endregion

        #region public bool DeleteAllEntriesWithOutlookIds(List<string> ids, string serverLogin, string currentLogin)

        /// <summary>
        /// Like DeleteAllEntriesWithOutlookId for a set of PIM ids; Contains scans the id list once
        /// per cached entry.
        /// </summary>
        public bool DeleteAllEntriesWithOutlookIds(List<string> ids, string serverLogin, string currentLogin)
        {
            // Have to change list because of the return value is accessed somewhere in a foreach loop
            // so there must not be something added or changed during
            // the time that the foreach loop is executed
            //
            List<SyncDataBaseEntry> newList = new List<SyncDataBaseEntry>();
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                if (!((ids.Contains(db.PIMEntryId)) && (db.ServerLogin == serverLogin) && (db.CreatedUserLogin == currentLogin))) {
                    newList.Add(db);
                }
            }
            allCurrentEntries = newList;
            changesMade = true;
            return true;
        }

        #endregion

        #region public bool DeleteAllEntriesWithServerId(string serverEntryId, string serverLogin, string currentLogin)

        public bool DeleteAllEntriesWithServerId(string serverEntryId, string serverLogin, string currentLogin)
        {
            // Have to change list because of the return value is accessed somewhere in a foreach loop
            // so there must not be something added or changed during
            // the time that the foreach loop is executed
            //
            List<SyncDataBaseEntry> newList = new List<SyncDataBaseEntry>();
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                // Matches on the server id instead of the PIM id, again across all types.
                if (!((db.ServerEntryId == serverEntryId) && (db.ServerLogin == serverLogin) && (db.CreatedUserLogin == currentLogin))) {
                    newList.Add(db);
                }
            }
            allCurrentEntries = newList;
            changesMade = true;
            return true;
        }

        #endregion

        #region public bool DeleteAllEntriesWithServerIds(List<string> ids, string serverLogin, string currentLogin, SyncObjectType objectType)

        public bool DeleteAllEntriesWithServerIds(List<string> ids, string serverLogin, string currentLogin, SyncObjectType objectType)
        {
            // Have to change list because of the return value is accessed somewhere in a foreach loop
            // so there must not be something added or changed during
            // the time that the foreach loop is executed
            //
            List<SyncDataBaseEntry> newList = new List<SyncDataBaseEntry>();
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                // Unlike the single-id version this also requires the type to match, so equal
                // server ids of other kinds are kept.
                if (!((ids.Contains(db.ServerEntryId)) && (db.ServerLogin == serverLogin) && (db.CreatedUserLogin == currentLogin) && (db.SyncItemType == objectType))) {
                    newList.Add(db);
                }
            }
            allCurrentEntries = newList;
            changesMade = true;
            return true;
        }

        #endregion

        #region public static bool WriteDataBaseFile(bool bLock)

        /// <summary>
        /// Writes the file if anything changed, otherwise only releases the handle. With bLock the
        /// file is then reopened with no sharing and locked, which keeps other processes out until
        /// the next call. Without bLock, and when the write succeeded, the cache is dropped so the
        /// next read parses the file again.
        /// </summary>
        public static bool WriteDataBaseFile(bool bLock)
        {
            // Stays true when nothing changed, so a call without changes only closes the handle
            // and reports success.
            bool result = true;
            if (changesMade) {
                result = WriteDataBaseFile();
                // The flag stays set when the write failed, so the kept list is written later.
                if (result) {
                    changesMade = false;
                }
            }
            else {
                try {
                    if (dbFileStream != null) {
                        dbFileStream.Dispose();
                    }
                    dbFileStream = null;
                }
                catch (Exception) {
                }
            }
            if (bLock) {
                try {
                    // FileShare.None keeps even readers out, stricter than the FileShare.Read
                    // handle from SetPathToDataBaseFile; when opening or locking fails, false is
                    // returned even if the write before it succeeded.
                    dbFileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    dbFileStream.Lock(FileLock.LockedByte, 1);
                }
                catch (Exception) {
                    return false;
                }
            }
            else if (result) {
                // The cache is dropped only when not relocking; with bLock the cached entries and
                // entrysRead stay, so reads keep using memory.
                allCurrentEntries = new List<SyncDataBaseEntry>();
                entrysRead = false;
            }
            return result;
        }

        #endregion

        #region public static bool WriteDataBaseFile()

        /// <summary>
        /// Rewrites the whole file from the cache; changesMade is left to the overload with bLock.
        /// </summary>
        public static bool WriteDataBaseFile()
        {
            try {

                if (allCurrentEntries != null) {

                    // The own handle must go first: it allows other handles only to read, so the
                    // writer could not open the file for writing while it is held.
                    if (dbFileStream != null) {
                        dbFileStream.Dispose();
                    }
                    dbFileStream = null;
                    {
                        // Creates or truncates the file at filePath; a null encoding writes UTF-8,
                        // and with no WriteStartDocument there is no XML declaration.
                        XmlTextWriter newFile = new XmlTextWriter(filePath, null);
                        try {

                        // One AllEntries root with each SyncEntry on its own line; ReadAllEntries
                        // matches the ten child elements by name, so their order here is not
                        // needed for reading.
                        newFile.WriteStartElement("AllEntries");
                        newFile.WriteString(Environment.NewLine);
                        for (int i = 0; i < allCurrentEntries.Count; i++) {

                            SyncDataBaseEntry db = allCurrentEntries[i];

                            newFile.WriteStartElement("SyncEntry");

                            newFile.WriteStartElement("CreatedUserLogin");
                            // A null login writes an empty element, which reads back as an empty
                            // string rather than null.
                            newFile.WriteString(db.CreatedUserLogin);
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("SyncItemType");
                            // Stored as the enum number so ReadAllEntries can cast it back.
                            newFile.WriteString(((int)db.SyncItemType).ToString());
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("ServerLogin");
                            newFile.WriteString(db.ServerLogin);
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("ServerEntryId");
                            newFile.WriteString(db.ServerEntryId);
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("ServerCreationTime");
                            // DateTime.ToString uses the current culture's short date and long
                            // time, so seconds survive the round trip but fractions of a second
                            // are lost.
                            newFile.WriteString(db.ServerCreationTime.ToString());
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("ServerModificationTime");
                            newFile.WriteString(db.ServerModificationTime.ToString());
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("PIMEntryId");
                            newFile.WriteString(db.PIMEntryId);
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("PIMCreationTime");
                            newFile.WriteString(db.PIMCreationTime.ToString());
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("PIMModificationTime");
                            newFile.WriteString(db.PIMModificationTime.ToString());
                            newFile.WriteEndElement();

                            newFile.WriteStartElement("NoChangeSet");
                            if (db.NoChange) {
                                newFile.WriteString("1");
                            }
                            else {
                                newFile.WriteString("0");
                            }
                            newFile.WriteEndElement();


                            newFile.WriteEndElement();
                            newFile.WriteString(Environment.NewLine);
                        }

                        newFile.WriteEndElement();
                        newFile.WriteString(Environment.NewLine);
                        newFile.Flush();
                        }
                        finally {
                            // Close in finally releases the file even when a write step throws;
                            // the exception then reaches the outer catch, false is returned and
                            // the file on disk may be incomplete.
                            newFile.Close();
                        }
                        newFile = null;
                    }
                }
                else {
                    // A null cache writes nothing and the method still returns true.
                    dbFileStream = null;
                }
            }
            catch (Exception) {
                // After a failed write the list in memory is kept, so a later write can still
                // save it.
                return false;
            }
            return true;
        }

        #endregion

        #region Helper

        #region public static List<SyncDataBaseEntry> SortDataBaseEntriesForLogin(String login, List<SyncDataBaseEntry> dataBaseEntries)

        /// <summary>
        /// Builds the list from the store's cached entries: those whose server login matches go to
        /// the front in reverse of their cached order, the rest follow in order. Example: cache
        /// A(x), B(y), C(x) with login x gives C, A, B.
        /// </summary>
        public static List<SyncDataBaseEntry> SortDataBaseEntriesForLogin(String login, List<SyncDataBaseEntry> dataBaseEntries)
        {
            List<SyncDataBaseEntry> sortedList = new List<SyncDataBaseEntry>();
            foreach (SyncDataBaseEntry db in allCurrentEntries) {
                if (db.ServerLogin == login) {
                    sortedList.Insert(0, db);
                }
                else {
                    sortedList.Add(db);
                }
            }
            return sortedList;
        }

        #endregion

        #endregion

        #endregion  // Methods

    }

    #endregion

}
