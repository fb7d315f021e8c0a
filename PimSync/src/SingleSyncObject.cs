/*
 * Wraps one object to be synchronised, together with its server and PIM identifiers and permission
 * flags. The constructor that takes an object sets ObjectType from the object's exact runtime
 * type.
 */
using System;

namespace PimSync
{
    public class SingleSyncObject
    {
        public SyncMode ActualSyncMode { get; set; }
        public SyncObjectType ObjectType { get; set; }
        public Object SyncObject { get; set; }
        public string ServerLogin { get; set; }
        public string ServerEntryId { get; set; }
        public string PIMEntryId { get; set; }
        public Boolean NotWriteableOnServer { get; set; }
        public Boolean NotDeleteableOnServer { get; set; }
        public Boolean DeletedOnPIMBefore { get; set; }

        public SingleSyncObject()
        {
        }

        public SingleSyncObject(object syncObject)
        {
            // The check compares exact types, so a subclass or any other type leaves ObjectType at
            // its default. A null argument throws when GetType is called.
            if (syncObject.GetType() == typeof(AddressEntry))
                this.ObjectType = SyncObjectType.AddressEntry;
            else if (syncObject.GetType() == typeof(CalendarEntry))
                this.ObjectType = SyncObjectType.CalendarEntry;
            else if (syncObject.GetType() == typeof(NoteEntry))
                this.ObjectType = SyncObjectType.NotesEntry;
            else if (syncObject.GetType() == typeof(TasksEntry))
                this.ObjectType = SyncObjectType.TaskEntry;
            // The object is stored even when no type matched.
            this.SyncObject = syncObject;
        }
    }
}
