using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace AdminClient {
    public class MdbOldb
    {
        #region Transformation from MDB-File to MS OLEDB Objects

        /// <summary>
        /// Establish a database connection to an MSAccess MDB file.
        /// </summary>
        /// <param name="fileName">Fullname of the MDB file.</param>
        /// <returns>Database connection to the MDB file</returns>
        public static OleDbConnection OpenMDBDataBase(string fileName)
        {
            try
            {
                // Mono has no OLE DB: its OleDbConnection throws and its finalizer then ends the
                // program, so outside Windows no connection is created and the caller reports it.
                if (MideTec.WebweaverConfigurationClass.osVersion != "Windows")
                {
                    return null;
                }
                string connectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName;
                OleDbConnection olecon = new OleDbConnection(connectionString);
                // The caller owns the open connection and must close it. The Jet 4.0 provider only
                // loads in a 32-bit process.
                olecon.Open();
                return olecon;
            }
            catch
            {
                // Any failure, such as a missing file or provider, yields null instead of an
                // exception, so callers must check for null.
                return null;
            }
        }
        //##############################################################################
        /// <summary>
        /// Returns all table and view names of the MDB database connection.
        /// </summary>
        /// <param name="oleDBConn">Connection to the MDB database</param>
        /// <returns>Table names of the database</returns>
        public static List<string> GetUserTableNamesOfODBCConnection(OleDbConnection oleDBConn)
        {
            List<string> tableNames = new List<string>();

            try {
                var dt = oleDBConn.GetSchema("Tables");

                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // Only user tables and views are kept, so system and Access-internal tables
                    // are left out.
                    if (row["TABLE_TYPE"].ToString() == "TABLE" || row["TABLE_TYPE"].ToString() == "VIEW")
                    {
                        tableNames.Add(row["TABLE_NAME"].ToString());
                    }
                }
            }
            catch
            {
                // A schema failure returns an empty list, so it looks the same as a database with
                // no tables.
                return new List<string>();
            }
         
            return tableNames;
        }
        //##############################################################################
        /// <summary>
        /// Provides all entries existing in the table of the MDB database
        /// </summary>
        /// <param name="tableName">Name of the table within the MDB database</param>
        /// <param name="oleDBConn">Connection to the specific database</param>
        public static List<List<string>> GetAllTableRowsOfODBCConnection(string tableName, OleDbConnection oleDBConn)
        {
            var result = new List<List<string>>();
            
            OleDbCommand myCommand = null;
            OleDbDataReader myReader = null;
            try
            {
                myCommand = oleDBConn.CreateCommand();
                // Backticks are removed from the name so it cannot close the quoted identifier
                // early.
                myCommand.CommandText = "select * from `" + tableName.Replace("`", string.Empty) + "`";
                myReader = myCommand.ExecuteReader();
                var fieldCount = myReader.FieldCount;
                while (myReader.Read())
                {
                    //add fields, no group fields avalable
                    if (fieldCount > 4)
                    {
                        var singleLine = new List<string>();
                        for (int i = 0; i < myReader.FieldCount; i++)
                        {
                            // Empty values are dropped, so a row's list can be shorter than the
                            // field count.
                            if (!String.IsNullOrEmpty(myReader[i].ToString()))
                                singleLine.Add(myReader[i].ToString());
                        }
                        result.Add(singleLine);
                    }
                    //add group fields (number of fields = 3 or 4)
                    if (fieldCount == 3 || fieldCount == 4)
                    {
                        // Tables with one or two fields produce no rows at all. Tables with three
                        // or four fields are merged by their first two values.
                        bool matched = false;
                        var singleLine = new List<string>();
                        for (int n = 0; n < myReader.FieldCount; n++)
                        {
                            if (n < 2 || !String.IsNullOrEmpty(myReader[n].ToString()))
                                singleLine.Add(myReader[n].ToString());

                            // This is true only for the last column, and only that value is
                            // appended to a matching earlier row. For example, rows (A,B,x) and
                            // (A,B,y) become [A,B,x,y].
                            if (n > fieldCount - 2)
                            {
                                for (int j = 0; j < result.Count; j++)
                                {
                                    List<string> x = result[j];
                                    if (fieldCount == 3 && x[0] == singleLine[0] && x[1] == singleLine[1])
                                    {
                                        result.RemoveAt(j);
                                        x.Add(myReader[n].ToString());
                                        result.Insert(j, x);
                                        matched = true;
                                    }
                                    if (fieldCount == 4 && x[0] == singleLine[0] && x[1] == singleLine[1])
                                    {
                                        result.RemoveAt(j);
                                        x.Add(myReader[n].ToString());
                                        result.Insert(j, x);
                                        matched = true;
                                    }
                                }
                            }
                        }
                        // The first row of each group is added as is, and later rows of that group
                        // only extend it.
                        if (!matched)
                        {
                            result.Add(singleLine);
                            matched = false;
                        }
                    }
                }
                return result;
            }
            catch
            {
                // Any read failure discards rows already collected and returns an empty list.
                return new List<List<string>>();
            }
            finally
            {
                if (myReader != null) myReader.Close();
                if (myCommand != null) myCommand.Dispose();
            }
        }
        #endregion
    }
}
