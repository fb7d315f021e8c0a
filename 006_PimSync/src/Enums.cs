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
        NoSync
    }

    #endregion
}
