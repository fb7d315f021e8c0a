/*
 * Builds NoteEntryClass records, tagged as notes, from two sources: a Hashtable of keyed note
 * fields and an Outlook NoteItem. The Hashtable path copies id, title, text and color, rewrites
 * line breaks, and tries to fill in who created and last modified the note and when. The NoteItem
 * path copies the item's fields, normalizes a null or duplicated title, and fills in only the two
 * timestamps.
 */
namespace PimSync {
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using Digionline.Outlook.Interop;

    /// <summary>
    /// Holds who last changed an entry and when; the Hashtable path fills all four fields, the
    /// NoteItem path only ModifiedDate.
    /// </summary>
    public class ModifiedDataClass {
        public string ModifiedLogin;
        public string ModifiedName ;
        public int    ModifiedRole ;
        public DateTime ModifiedDate;
    }
    public class NoteEntryClass : PimEntryClass{
        public string EntryId;
        public string Title = "";
        public string Text = "";
        public int Color = 3;


        static public NoteEntryClass CreateNoteEntry(Hashtable SingleNoteEntry) {

             NoteEntryClass tmpresult = new NoteEntryClass();
            // The id, title, text and color keys are read outside the try block, so a missing key
            // or an unparsable color makes the call throw instead of returning a partial note.
            tmpresult.EntryId = SingleNoteEntry["id"].ToString();            
            tmpresult.Title = SingleNoteEntry["title"].ToString();
            string p = SingleNoteEntry["text"].ToString();
            // Copies the text one character at a time, replacing each '\n' with
            // Environment.NewLine, so "a\nb" becomes "a\r\nb" on Windows.
            for (int r = 0; r <= p.Length-1; r++) {
                if (p[r].Equals('\n')) {
                    tmpresult.Text = tmpresult.Text + Environment.NewLine;                    
                } else { 
                    tmpresult.Text += p[r];
                }
            } 
            tmpresult.Color = Convert.ToInt32(SingleNoteEntry["color"].ToString());
            tmpresult.PIMType = PimSync.Settings.ObjectType.Note;
            // Any failure while reading the created or modified details is swallowed and the note
            // is still returned, possibly with CreatedData set and ModifiedData left unset.
            try {
                Hashtable tmpcreated = (Hashtable)SingleNoteEntry["created"];
                Hashtable tmpcreateduser = (Hashtable)tmpcreated["user"];                
                tmpresult.CreatedData = new CreatedDataClass();
                DateTime origo = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                // The value is added as seconds after the Unix epoch, taken as UTC, and then
                // converted to local time; 86400 gives one day past the epoch.
                double msecsSince = Convert.ToDouble(tmpcreated["date"]);
                tmpresult.CreatedData.CreatedDate = origo.AddSeconds(msecsSince).ToLocalTime();
                tmpresult.CreatedData.CreatedLogin = tmpcreateduser["login"].ToString();
                tmpresult.CreatedData.CreatedName = tmpcreateduser["name_hr"].ToString();
                tmpresult.CreatedData.CreatedRole = Convert.ToInt32( tmpcreateduser["type"].ToString());

                Hashtable tmpmodified = (Hashtable)SingleNoteEntry["modified"];
                Hashtable tmpmodifieduser = (Hashtable)tmpmodified["user"];
                tmpresult.ModifiedData = new ModifiedDataClass();
                msecsSince = Convert.ToDouble(tmpmodified["date"]);
                tmpresult.ModifiedData.ModifiedDate = origo.AddSeconds(msecsSince).ToLocalTime();
                tmpresult.ModifiedData.ModifiedLogin = tmpmodifieduser["login"].ToString();
                tmpresult.ModifiedData.ModifiedName = tmpmodifieduser["name_hr"].ToString();
                tmpresult.ModifiedData.ModifiedRole = Convert.ToInt32(tmpmodifieduser["type"].ToString());
            }
            catch (Exception) {

            }
            return tmpresult;
        }
        static public NoteEntryClass CreateNoteEntry(NoteItem SingleNoteEntry)
        {     
            NoteEntryClass tmpresult = new NoteEntryClass();
            
            tmpresult.EntryId = SingleNoteEntry.EntryID;
            tmpresult.Text = SingleNoteEntry.Body;
            tmpresult.Title = SingleNoteEntry.Subject;
            tmpresult.Color = (int)SingleNoteEntry.Color;
            // A title identical to a body that spans several lines is cleared, and a null title
            // becomes empty, so Title is never null afterwards.
            if (tmpresult.Title != null) {
                if (tmpresult.Title.Equals(tmpresult.Text))
                {           
                    if (tmpresult.Text.Contains("\n"))
                    {
                        tmpresult.Title = "";
                    }
                }
            }
            else { 
                tmpresult.Title = "";
            }
            if (SingleNoteEntry.Body == null) { 
                tmpresult.Text = "";            
            }            
            tmpresult.PIMType = PimSync.Settings.ObjectType.Note;

            tmpresult.ModifiedData = new ModifiedDataClass();
            tmpresult.ModifiedData.ModifiedDate = SingleNoteEntry.LastModificationTime;

            tmpresult.CreatedData = new CreatedDataClass();
            tmpresult.CreatedData.CreatedDate = SingleNoteEntry.CreationTime;
            return tmpresult;
        }

    }
}
