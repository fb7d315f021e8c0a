/*
 * Reads an Access database through the Jet OLE DB provider and returns its contents as ArrayLists
 * of strings. A caller first gets an open connection from OpenMDBDataBase, then passes it to the
 * methods that list table and view names or read every row of one table. The reading methods close
 * their own reader and command but leave the connection open, so the caller owns it and must close
 * it. Rows of three- or four-column tables that share their first two values are merged into a
 * single list.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace AdminClient
{
    /// <summary>
    /// MdbOldbClass
    /// </summary>
    public class MdbOldbClass
    {
        public MdbOldbClass()
		{
            
		}
        //FileName MDB
        public static OleDbConnection OpenMDBDataBase ( string FileName)
        {
            // Any failure, such as a bad path or a missing provider, returns null instead of
            // throwing, so callers must check for null before using the result.
            try
            {
                var MdbString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileName;
                var Connection = new OleDbConnection(MdbString);
                Connection.Open();

                return Connection;
            }
            catch (Exception Ex)
            {
                 return null;
            }
        }

        //Get Table Name of MDB
        public static ArrayList GetUserTableNamesOfODBCConnection(OleDbConnection OleDBConn)
        {
            ArrayList TableNames = new ArrayList();
            try
            {
                // GetSchema("Tables") returns one row per table-like object. Only the TABLE and
                // VIEW types are kept, so other types such as system tables are left out. An
                // exception returns an empty list, which looks the same as a file with no tables.
                DataTable tables = OleDBConn.GetSchema("Tables");
                for (var i = 0; i <= tables.Rows.Count - 1; i++)
                {
                    var dr = tables.Rows[i];
                    if ((dr["TABLE_TYPE"].Equals("TABLE") || dr["TABLE_TYPE"].Equals("VIEW")))
                    {
                        TableNames.Add(dr["TABLE_NAME"].ToString());
                    }
                }
            }
            catch (Exception Ex)
            {
                return new ArrayList();
            }
            return TableNames;
        }


        //Get All Row of Table MDB
        public static ArrayList GetAllTableRowsOfODBCConnection(string TableName, OleDbConnection OleDBConn)
        {
            ArrayList TableRows = new ArrayList();
            OleDbCommand TableCM = null;
            OleDbDataReader TableDR = null;
            try
            {
                // Backticks are removed from the name before it is wrapped in backticks, and a
                // null name becomes an empty one; for example "a`b" becomes `ab`.
                string Query="select * from " + "`" + (TableName ?? "").Replace("`", "") + "`";

                TableCM = OleDBConn.CreateCommand();
                TableCM.CommandText = Query;
                
                TableDR = TableCM.ExecuteReader();

                int tNumCols= TableDR.FieldCount;  // get number of columns
                bool Duplicity;

                while (TableDR.Read())
                {
                    // For tables with more than four columns, each record becomes a list of only
                    // its non-empty field strings, so values shift left when a field is empty.
                    // Tables with one or two columns add nothing.
                    if (tNumCols > 4)
                    {
                        ArrayList Row= new ArrayList();
                        for (var i = 0; i <= TableDR.FieldCount - 1; i++)
                        {
                            if (!TableDR[i].ToString().Equals(""))
                            {
                                Row.Add(TableDR[i].ToString());
                            }
                        }
                        TableRows.Add(Row);
                    }

                    /*Read Course Table */
                    if (tNumCols.Equals(3) || tNumCols.Equals(4))
                    {
                        Duplicity = false;

                        ArrayList Row = new ArrayList();
                        for (var i = 0; i <= TableDR.FieldCount - 1; i++)
                        {
                            if (!TableDR[i].ToString().Equals(""))
                            {
                                Row.Add(TableDR[i].ToString());
                            }

                            // This test is true only for the last column. When the first two kept
                            // values match those of a stored row, the last field is appended to
                            // that stored row. For example, the three-column records (A,B,x) and
                            // (A,B,y) produce one entry [A,B,x,y].
                            if (i > tNumCols - 2)
                            {
                                for (int j = 0; j <= TableRows.Count - 1; j++)
                                {
                                ArrayList rowTemp = (ArrayList)TableRows[j];
					            // Row[0] and Row[1] must exist. If either of the first two values
					            // is empty, it is skipped, and the row is not merged.
					            if (tNumCols.Equals(3) && Row.Count > 1 && rowTemp.Count > 1 &&
                                        rowTemp[0].ToString().Equals(Row[0].ToString()) && rowTemp[1].ToString().Equals(Row[1].ToString())) {
                                        TableRows.RemoveAt(j);
                                        rowTemp.Add(TableDR[i].ToString());
                                        TableRows.Insert(j, rowTemp);
                                        Duplicity = true;
                                    }
                                    if (tNumCols.Equals(4) && Row.Count > 1 && rowTemp.Count > 1 &&
                                        rowTemp[0].ToString().Equals(Row[0].ToString()) && rowTemp[1].ToString().Equals(Row[1].ToString())) {
                                        TableRows.RemoveAt(j);
                                        rowTemp.Add(TableDR[i].ToString());
                                        TableRows.Insert(j, rowTemp);
                                        Duplicity = true;
                                    }

                                }
                            }
                        }
                        // A record is stored as a new entry only if it matched no earlier entry.
                        // If several earlier entries match, the last field is appended to each of
                        // them.
                        if (Duplicity.Equals(false))
                        {
                            TableRows.Add(Row);
                            Duplicity = false;
                        }
                    }
                }

                return TableRows;
            }
            catch (Exception Ex)
            {
                return new ArrayList();
            }
            finally
            {
                // The finally block runs after the return in try or in catch, so the reader and
                // command are always released while the connection stays open.
                if (TableDR != null) TableDR.Close();
                if (TableCM != null) TableCM.Dispose();
            }
        } 

        //StudentFirstNames
        private static ArrayList FoundFirstNames = new ArrayList();
        //StudentLastNames
        private static ArrayList FoundLastNames = new ArrayList();
    }
}
