using System;

using System.Collections;


using Microsoft.Office.Interop.Outlook;

using MideTec;

namespace PimSync
{
    /// <summary>
    /// A single note entry
    /// </summary>
    public class NoteEntry : PimEntry
    {
        # region Members

        public string EntryId;

        public string Title = string.Empty;

        public string Text = string.Empty;

        /// <summary>
        /// The default colour 3 is kept only for notes built with the empty constructor.
        /// </summary>
        public int Color = 3; // Yellow


        # endregion

        # region Functions

        # region Public

        /// <summary>
        /// Constructor
        /// </summary>
        public NoteEntry()
        {

        } //    End of Constructor


        /// <summary>
        /// Creates a new note entry
        /// </summary>
        /// <param name="singleNoteEntry"></param>
        /// <returns>a note entry</returns>
        public static NoteEntry CreateNoteEntry(Hashtable singleNoteEntry)
        {
            // A missing id, title, text or color key throws here, outside the try, and the caller
            // gets the exception.
            NoteEntry noteEntry = new NoteEntry();

            //    Parse out id
            noteEntry.EntryId = singleNoteEntry["id"].ToString();

            //    Parse out title
            noteEntry.Title = singleNoteEntry["title"].ToString();

            //    Parse out text
            string text = singleNoteEntry["text"].ToString();

            // Server text has its line breaks rewritten to the local newline so it compares with
            // Outlook bodies, which use Environment.NewLine.
            noteEntry.Text = text.ReplaceNewline(Environment.NewLine);

            //    Parse out color
            noteEntry.Color = System.Convert.ToInt32(singleNoteEntry["color"].ToString());

            noteEntry.PIMType = (int)Syncing.SYNC_TYPE.NOTE_SYNC_TYPE;

            //    Parse out created data
            try
            {
                // Any missing key or wrong type from here on jumps to the empty catch. The note is
                // still returned, but the created and modified data stay partly filled or null.
                Hashtable created = (Hashtable)singleNoteEntry["created"];

                Hashtable createdUser = (Hashtable)created["user"];

                noteEntry.CreatedData = new PimSyncData();


                noteEntry.CreatedData.Date = DateTimeHandler.GetLocalDateTimeFromUnix(created["date"].ToString());

                noteEntry.CreatedData.Login = createdUser["login"].ToString();

                noteEntry.CreatedData.Name = createdUser["name_hr"].ToString();

                noteEntry.CreatedData.Role = System.Convert.ToInt32(createdUser["type"].ToString());

                //    Parse out modified data
                Hashtable modified = (Hashtable)singleNoteEntry["modified"];

                Hashtable modifiedUser = (Hashtable)modified["user"];

                noteEntry.ModifiedData = new PimSyncData();


                noteEntry.ModifiedData.Date = DateTimeHandler.GetLocalDateTimeFromUnix(modified["date"].ToString());

                noteEntry.ModifiedData.Login = modifiedUser["login"].ToString();

                noteEntry.ModifiedData.Name = modifiedUser["name_hr"].ToString();

                noteEntry.ModifiedData.Role = System.Convert.ToInt32(modifiedUser["type"].ToString());
            }
            catch (System.Exception)
            {
            } //    End of try catch for created and modified

            return noteEntry;
        } //    End of Function - CreateNoteEntry(Hashtable singleNoteEntry)


        /// <summary>
        /// Creates a new note entry
        /// </summary>
        /// <param name="singleNoteEntry"></param>
        /// <returns></returns>
        public static NoteEntry CreateNoteEntry(NoteItem singleNoteEntry)
        {
            NoteEntry noteEntry = new NoteEntry();

            noteEntry.EntryId = singleNoteEntry.EntryID;

            noteEntry.Text = singleNoteEntry.Body;

            noteEntry.Title = singleNoteEntry.Subject;

            noteEntry.Color = (int)singleNoteEntry.Color;

            if (noteEntry.Title != null)
            {
                // Outlook puts the note's first line in Subject, so a single-line note has Subject
                // equal to Body. The title is cleared only when Subject equals Body and the body
                // has a newline, so a one-line note keeps its title.
                if (noteEntry.Title == noteEntry.Text && noteEntry.Text.Contains(Environment.NewLine))
                {
                    noteEntry.Title = string.Empty;
                } //    End of if we only have text
            } //    End of if we have a title
            else
            {
                noteEntry.Title = string.Empty;
            } //    End of if we have no title

            //    Make sure the text is never null
            if (singleNoteEntry.Body == null)
            {
                // This checks Body rather than Text, which was already assigned from Body, so that
                // the text is never null.
                noteEntry.Text = string.Empty;
            } //    End of if we have an empty body

            noteEntry.PIMType = (int)Syncing.SYNC_TYPE.NOTE_SYNC_TYPE;

            noteEntry.ModifiedData = new PimSyncData();

            // Outlook dates are used as they come, while server dates are turned from Unix time
            // into local time.
            noteEntry.ModifiedData.Date = singleNoteEntry.LastModificationTime;

            noteEntry.CreatedData = new PimSyncData();

            noteEntry.CreatedData.Date = singleNoteEntry.CreationTime;

            return noteEntry;
        } //    End of Function - CreateNoteEntry(NoteItem singleNoteEntry)


        # endregion

        # endregion
    } //    End of Class - NoteEntry
} //    End of Namespace - PimSync
