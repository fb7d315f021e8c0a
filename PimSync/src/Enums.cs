namespace PimSync {

    #region public enum SyncObjectType

    /// <summary>
    /// These values are written to the entries file as integers, so changing a number breaks files
    /// that already exist.
    /// </summary>
    public enum SyncObjectType
    {
        AddressEntry = 0,
        CalendarEntry = 1,
        NotesEntry = 2,
        TaskEntry = 3
    }

    #endregion

    #region public enum SyncMode

    /// <summary>
    /// The groups below follow the order of the declarations. The numeric values depend on that
    /// order.
    /// </summary>
    public enum SyncMode
    {
        // First items are no conflict
        NothingToDo,
        WriteToPIM,

        // Second items are for individual conflict decision
        OverrideOnPIM,
        OverrideOnServer,

        // Third items are for overall conflict decision
        WriteToServer,
        DeleteOnServer,
        DeleteOnPIM,

        // Error items
        NotChangeableOnServer,
        NotWriteableToServer,
        NotEarsableOnServer,
        NoSync,

        // A new server address whose name matches a PIM address: the user decides
        WriteToServerManual,

        // Other names the sync code uses for the modes above
        WriteToClient = WriteToPIM,
        NoChange = NothingToDo,
        NoChanged = NothingToDo,
        Ok = NothingToDo,
        OutlookAdd = NothingToDo
    }

    #endregion

    #region public class Syncing

    /// <summary>
    /// Codes stored in PimEntry.PIMType (the SyncObjectType numbers).
    /// </summary>
    public class Syncing
    {
        public enum SYNC_TYPE
        {
            NOTE_SYNC_TYPE = 2
        }
    }

    #endregion
}
