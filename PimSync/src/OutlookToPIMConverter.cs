/*
 * Wraps Outlook interop items into PIM data-map entries: each Create method replaces its list with
 * one entry per item, built by that entry type's constructor, and the matching get method returns
 * that list. The four kinds are kept apart, so building one collection leaves the others as they
 * were.
 */
namespace PimSync {
    using System.Collections.Generic;

    #region using


    using Microsoft.Office.Interop.Outlook;

    using PimSync.DataMaps;

    #endregion

    #region public class OutlookToPIMConverter
    /// <summary>
    /// Converts Outlook items into PIM entries.
    /// </summary>
    ///

    public class OutlookToPIMConverter {
        #region Varibales
        /// <summary>
        /// Each list holds the result of the last Create call for its kind and starts empty, so a
        /// getter called first returns an empty list.
        /// </summary>
        private List<CalendarEntry> calEntrys = new List<CalendarEntry>();
        private List<NotesEntry> notesEntrys = new List<NotesEntry>();
        private List<AdressEntry> adressEntrys = new List<AdressEntry>();
        private List<TaskEntry> tasksEntrys = new List<TaskEntry>();
        #endregion

        #region public OutlookToPIMConverter()
        public OutlookToPIMConverter() {
        }
        #endregion

        #region Methods
        #region public bool CreateCalendarCollection(List<AppointmentItem> items)
        public bool CreateCalendarCollection(List<AppointmentItem> items) {
            // A new list is made rather than cleared, so a list returned earlier by
            // getCalendarEntries keeps its old contents.
            calEntrys = new List<CalendarEntry>();

            foreach (AppointmentItem item in items) {
                CalendarEntry calEntry = new CalendarEntry(item);
                calEntrys.Add(calEntry);
            }
            // Returns true in every case shown; an exception from an entry constructor propagates
            // and leaves the list holding the items converted so far.
            return true;
        }
        #endregion

        #region public bool CreateContactCollection(List<ContactItem> items)
        /// <summary>
        /// Same pattern as CreateCalendarCollection, for contacts.
        /// </summary>
        public bool CreateContactCollection(List<ContactItem> items) {
            adressEntrys = new List<AdressEntry>();

            foreach (ContactItem item in items) {
                AdressEntry adressEntry = new AdressEntry(item);
                adressEntrys.Add(adressEntry);
            }
            return true;
        }
        #endregion

        #region public bool CreateNoteCollection(List<NoteItem> items)
        public bool CreateNoteCollection(List<NoteItem> items) {
            notesEntrys = new List<NotesEntry>();

            foreach (NoteItem item in items) {
                NotesEntry calEntry = new NotesEntry(item);
                notesEntrys.Add(calEntry);
            }
            return true;
        }
        #endregion

        #region public bool CreateTaskCollection(List<TaskItem> items)
        public bool CreateTaskCollection(List<TaskItem> items) {
            tasksEntrys = new List<TaskEntry>();

            foreach (TaskItem item in items) {
                TaskEntry taskEntry = new TaskEntry(item);
                tasksEntrys.Add(taskEntry);
            }
            return true;
        }
        #endregion

        #region public List<CalendarEntry> getCalendarEntries()
        /// <summary>
        /// Returns the stored list itself, not a copy, so changes made by the caller show in later
        /// calls.
        /// </summary>
        public List<CalendarEntry> getCalendarEntries() {
            return calEntrys;
        }
        #endregion

        #region public List<NotesEntry> getNotesEntries()
        public List<NotesEntry> getNotesEntries() {
            return notesEntrys;
        }
        #endregion

        #region public List<AdressEntry> getAdressEntries()
        public List<AdressEntry> getAdressEntries() {
            return adressEntrys;
        }
        #endregion
        #region public List<TaskEntry> getTasksEntries()
        public List<TaskEntry> getTasksEntries() {
            return tasksEntrys;
        }
        #endregion
        #endregion  // Methods

    }
    #endregion

}
