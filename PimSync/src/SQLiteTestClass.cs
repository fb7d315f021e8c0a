/*
 * Reads each row of the cal_events table from a SQLite file into a list of CalendarEntryClass
 * objects. The connection lives in a static field, so every instance shares the one created last.
 * GetCalendarEntriesFromThunderbird opens it, reads the rows and closes it in a finally block.
 */
using System;
using System.Data.SQLite;
using System.Collections;
using System.Windows.Forms;

namespace PimSync
{
    public class SQLiteTestClass
    {
        private static SQLiteConnection DBConnection;

        public SQLiteTestClass()
        {
            try
            {
                DBConnection = new SQLiteConnection("Data Source =Y:\\storage.sdb");
            }
            catch (Exception)
            {

            }
        }

        public ArrayList GetCalendarEntriesFromThunderbird()
        {
            ArrayList entryList = new ArrayList();
            // Open sits outside the try, so if Open throws, Close never runs; once the connection
            // is open, the finally closes it even if a row fails.
            DBConnection.Open();
            try
            {
                using (SQLiteCommand SQLCommand = DBConnection.CreateCommand())
                {
                    SQLCommand.CommandText = "select * from cal_events";


                    using (SQLiteDataReader reader = SQLCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CalendarEntryClass entry = new CalendarEntryClass();
                            // Columns are read by position from select *, so a change in the
                            // table's column order shifts these fields.
                            entry.EntryId = reader.GetString(1);
                            entry.Title = reader.GetString(4);
                            // Convert.ToDateTime throws on text it cannot parse, which ends the
                            // loop and discards the rows read so far.
                            entry.StartDate = Convert.ToDateTime(reader.GetString(11));
                            entry.EndDate = Convert.ToDateTime(reader.GetString(13));
                              MessageBox.Show(reader.GetString(4));
                            entryList.Add(entry);
                        }
                    }
                }
            }
            finally
            {
                DBConnection.Close();
            }
            return entryList;
        }
    }
}
