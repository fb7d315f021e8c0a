/*
 * Static helpers that read a SQL Server database over OLE DB for member import. OpenMSSQLDataBase
 * opens the connection, and the caller passes it to the other two methods, which list its base
 * tables and read a table's rows as lists of strings. The caller keeps ownership of the
 * connection. Every method catches all exceptions and returns null or an empty list, so callers
 * must check the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace AdminClient
{
    public class OleDBMSSQL
    {
        /// <summary>
        /// Builds an SQLOLEDB connection string with a SQL login and returns the opened connection,
        /// or null if creating or opening it throws.
        /// </summary>
        public static OleDbConnection OpenMSSQLDataBase(string serverName, string dataBase, string userName, string password)
        {
            try
            {
                // Mono has no OLE DB: its OleDbConnection throws and its finalizer then ends the
                // program, so outside Windows no connection is created and the caller reports it.
                if (MideTec.WebweaverConfigurationClass.osVersion != "Windows")
                {
                    return null;
                }
                OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
                connectionStringBuilder.Provider = "SQLOLEDB";
                connectionStringBuilder["Data Source"] = serverName;
                connectionStringBuilder["Initial Catalog"] = dataBase;
                connectionStringBuilder["User ID"] = userName;
                connectionStringBuilder["Password"] = password;
                String connectionString = connectionStringBuilder.ConnectionString;
                OleDbConnection oleDBConnection = new OleDbConnection(connectionString);
                oleDBConnection.Open();
                return oleDBConnection;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static List<string> GetUserTableNamesOfODBCConnection(OleDbConnection oleDBConn)
        {
            List<string> userTableNames = new List<string>();
            
            try
            {
                // Only schema rows whose TABLE_TYPE is exactly "TABLE" are kept, so views and
                // system tables are left out; any error gives an empty list, the same as a
                // database with no tables.
                DataTable schemaTable = oleDBConn.GetSchema("Tables");
                foreach (DataRow row in schemaTable.Rows)
                {
                    if (row["TABLE_TYPE"].ToString().Equals("TABLE"))
                    {
                        userTableNames.Add(row["TABLE_NAME"].ToString());
                    }
                }
            }
            catch (Exception)
            {
                return new List<string>();
            }
            return userTableNames;
        }

        /// <summary>
        /// Ermittle alle Zeilen im OleDB-Connection und gebe diese zurück, oder eine
        /// leere Liste, falls ein Fehler auftritt.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="oleDBConn"></param>
        /// <returns></returns>
        public static List<List<string>> GetAllTableRowsOfODBCConnection(String tableName, OleDbConnection oleDBConn)
        {
            List<List<string>> tableContentsList = new List<List<string>>();
            OleDbCommand oleDBCommand = null;
            OleDbDataReader oleDBReader = null;

            try
            {
                oleDBCommand = oleDBConn.CreateCommand();
                // Closing brackets are doubled so the name stays one bracketed identifier, e.g.
                // a]b becomes [a]]b].
                oleDBCommand.CommandText = "select * from [" + tableName.Replace("]", "]]") + "]";
                oleDBReader = oleDBCommand.ExecuteReader();

                // The table's column count decides how its rows are turned into lists.
                int numberOfTableFields = oleDBReader.FieldCount;

                while (oleDBReader.Read())
                {
                    // With more than four columns, each row becomes one list of its non-empty
                    // values; empty fields are dropped, so later values shift left.
                    if (numberOfTableFields > 4)
                    {
                        List<String> rowContents = new List<string>();

                        for (int i = 0; i < oleDBReader.FieldCount; i++)
                        {
                            if (!String.IsNullOrEmpty(oleDBReader[i].ToString()))
                            {
                                rowContents.Add(oleDBReader[i].ToString());
                            }
                        }
                        tableContentsList.Add(rowContents);
                    }
                    
                    // Probleme können entstehen, wenn bei der "members_X"-Tabelle eine Spalte nicht mit Text gefüllt ist
                    
                    if (numberOfTableFields == 3 || numberOfTableFields == 4)
                    {
                        // With three or four columns, only the last column (i > count - 2)
                        // triggers merging: if an earlier entry has the same first two values,
                        // this row's last value is appended to it. Example with three columns:
                        // rows (A,B,x) and (A,B,y) give one entry [A,B,x,y].
                        bool uebernommen = false;
                        List<String> neueTableLine = new List<string>();
                        for (int i = 0; i < oleDBReader.FieldCount; i++)
                        {
                            if (i < 2 || !String.IsNullOrEmpty(oleDBReader[i].ToString()))
                            {
                                neueTableLine.Add(oleDBReader[i].ToString());
                            }

                            if (i > (numberOfTableFields - 2))
                            {
                                for (int j = 0; j < tableContentsList.Count; j++)
                                {
                                    List<String> liste = tableContentsList[j];

                                    if (numberOfTableFields == 3 && liste[0] == neueTableLine[0] && liste[1] == neueTableLine[1])
                                    {
                                        // Removing and reinserting at j keeps the merged entry at
                                        // its original position.
                                        tableContentsList.RemoveAt(j);
                                        liste.Add(oleDBReader[i].ToString());
                                        tableContentsList.Insert(j, liste);
                                        uebernommen = true;
                                    }

                                    if (numberOfTableFields == 4 && liste[0] == neueTableLine[0] && liste[1] == neueTableLine[1])
                                    {
                                        tableContentsList.RemoveAt(j);
                                        liste.Add(oleDBReader[i].ToString());
                                        tableContentsList.Insert(j, liste);
                                        uebernommen = true;
                                    }
                                }
                            }
                        }

                        // A row that matched no earlier entry is added as a new entry.
                        if (!uebernommen)
                        {
                            tableContentsList.Add(neueTableLine);
                            uebernommen = false;
                        }
                    }
                }

                // Tables with one or two columns add no entries, so for them the result is empty.
                return tableContentsList;
            }
            catch (Exception)
            {
                // Any failure returns an empty list, which looks the same as an empty table.
                return new List<List<string>>();
            }
            finally
            {
                if (oleDBReader != null)
                {
                    oleDBReader.Close();
                }
                if (oleDBCommand != null)
                {
                    oleDBCommand.Dispose();
                }
            }
        }
    }
}
