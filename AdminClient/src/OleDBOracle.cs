using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace AdminClient
{
    /// <summary>
    /// Static helpers around the MSDAORA OLE DB provider. Every method reports failure through its
    /// return value and catches all exceptions itself.
    /// </summary>
    public class OleDBOracle
    {
        //tests .net framework for oracle provider
        public static bool TestForOracleDataProviderAvaiability()
        {
            // A successful open counts as available, and so does any exception whose text lacks
            // "Version 7.3.3". Only an exception containing that text returns false, so a failed
            // login still reports the provider as present.
            try
            {
                // Mono has no OLE DB: its OleDbConnection throws and its finalizer then ends the
                // program, so outside Windows no connection is created and Oracle is not offered.
                if (MideTec.WebweaverConfigurationClass.osVersion != "Windows")
                {
                    return false;
                }
                string connString = "Provider=MSDAORA; Data Source=localhost; User Id=test; Password=test";
                OleDbConnection oleConn = new OleDbConnection(connString);
                oleConn.Open();
                oleConn.Close();
                //provider is available if provider does not throw "An exception of specified in the specific language cannot be caught from another language. Version 7.3.3..." exception
                return true;
            }
            catch (Exception e)
            {
                if(!e.ToString().Contains("Version 7.3.3"))
                {
                    //provider is present, but should return Login Fault `but the title does not matter` 
                    return true;
                }
                else
                {
                    //old Microsoft Provider
                    return false;
                }
            }
        }

        //open databasedetails
        public static OleDbConnection OpenOracleDataBase(string serverName, string userName, string password)
        {
            try
            {
                // Mono has no OLE DB: its OleDbConnection throws and its finalizer then ends the
                // program, so outside Windows no connection is created and the caller reports it.
                if (MideTec.WebweaverConfigurationClass.osVersion != "Windows")
                {
                    return null;
                }
                // The builder quotes values, so a server name or password containing ';' or '='
                // cannot add further keywords to the connection string.
                OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
                connectionStringBuilder.Provider = "MSDAORA";
                connectionStringBuilder["Data Source"] = serverName;
                connectionStringBuilder["User Id"] = userName;
                connectionStringBuilder["Password"] = password;
                string odbcConnectionString = connectionStringBuilder.ConnectionString;
                OleDbConnection oleDBConn = new OleDbConnection(odbcConnectionString);
                oleDBConn.Open();
                return oleDBConn;
            }
            catch (Exception)
            {
                // Any failure yields null, whether from bad credentials or a missing provider, so
                // callers must check for it. On success the caller owns the open connection and
                // must close it.
                return null;
            }
        } 

        //returns all tablenames
        public static System.Collections.Generic.List<string> GetUserTableNamesOfODBCConnection(OleDbConnection oleDBConn)
        {
            System.Collections.Generic.List<string> tableNameListMySQLDB = new System.Collections.Generic.List<string>();
            
            try
            {
                // Only rows typed exactly "TABLE" are kept, so views and system tables are left
                // out. Any error, including a null connection, gives an empty list that looks the
                // same as a schema without tables.
                DataTable tablenames = oleDBConn.GetSchema("Tables");
                foreach(DataRow row in tablenames.Rows)
                {
                    if(row["TABLE_TYPE"].ToString() == "TABLE")
                    {
                        tableNameListMySQLDB.Add(row["TABLE_NAME"].ToString());
                    }
                }
            }
            catch(Exception)
            {
                return new System.Collections.Generic.List<string>();
            }       
            return tableNameListMySQLDB;
        }
    
        //reads all table rows of selected table and returns the list<list<string> with the table data
        public static System.Collections.Generic.List<System.Collections.Generic.List<string>> GetAllTableRowsOfODBCConnection(string tableName, OleDbConnection oleDBConn)
        {
            //holding all data
            System.Collections.Generic.List<System.Collections.Generic.List<string>> tableDataListMySQLDB = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();

            try
            {
                OleDbCommand oleDBCommand = oleDBConn.CreateCommand();
                // Double quotes in the name are doubled so it stays a single quoted identifier.
                // Because it is quoted, Oracle matches the name case-sensitively.
                oleDBCommand.CommandText = "select * from \"" + tableName.Replace("\"", "\"\"") + "\"";
                OleDbDataReader oleDBReader = oleDBCommand.ExecuteReader();
                int fieldcount = oleDBReader.FieldCount;
                while (oleDBReader.Read())
                {
                    // Tables with more than 4 columns give one list per row holding only its
                    // non-empty values. DBNull and empty strings are dropped, so a list can be
                    // shorter than the column count and later values shift left. Tables with 1 or
                    // 2 columns add nothing.
                    if(fieldcount > 4)
                    {
                        System.Collections.Generic.List<string> tableRow = new System.Collections.Generic.List<string>();
                        for (int i = 0; i < oleDBReader.FieldCount; i++)  
                        { 
                            //since the additionally column tables contain a "empty" dataset
                            if(!string.IsNullOrEmpty(oleDBReader[i].ToString()))
                            {
                                tableRow.Add(oleDBReader[i].ToString());                                   
                            }

                            //add tableRow to overall dataset              
                            if (i == oleDBReader.FieldCount - 1)
                            {
                                tableDataListMySQLDB.Add(tableRow);
                            }
                        }
                    }
                    //tables with 3 or 4 fields hold additional values (e.g. further e-mail addresses) of rows already read
                    //add them to existing List
                    if(fieldcount == 3 || fieldcount == 4)
                    {
                        // Example: a row ("A", "B", "x") appends "x" to an earlier row that starts
                        // with "A", "B". Without a match, the row's non-empty values are added as
                        // a new entry.
                        bool addedAllreadyToRow = false;
                        System.Collections.Generic.List<string> holdJustOneRow = new System.Collections.Generic.List<string>();
                        for(int i = 0; i < oleDBReader.FieldCount; i++)
                        {
                            if(!string.IsNullOrEmpty(oleDBReader[i].ToString()))
                                {
                                    holdJustOneRow.Add(oleDBReader[i].ToString());
                                }
                            //add it to existing tableRow
                            if(i > fieldcount - 2)
                            {
                                // Only the last column triggers the merge, which is index 2 of 3
                                // or index 3 of 4. Matching sees only rows collected earlier in
                                // this same call, since the result list starts empty each time.
                                for (int j = 0; j < tableDataListMySQLDB.Count; j++)
                                {
                                    // If holdJustOneRow or a stored row holds fewer than two
                                    // values, the two rows are not compared.
                                    System.Collections.Generic.List<string> subList = tableDataListMySQLDB[j];
                                    //3 fields: first and second value should match
                                    if(fieldcount == 3 && subList.Count > 1 && holdJustOneRow.Count > 1 && subList[0] == holdJustOneRow[0] && subList[1] == holdJustOneRow[1])
                                    {
                                        // Removing and re-inserting at the same index keeps the
                                        // row's position in the result.
                                        tableDataListMySQLDB.RemoveAt(j);
                                        subList.Add(oleDBReader[i].ToString());
                                        tableDataListMySQLDB.Insert(j, subList);
                                        addedAllreadyToRow = true;
                                    }
                                    //4 fields: first and second value should match
                                   if(fieldcount == 4 && subList.Count > 1 && holdJustOneRow.Count > 1 && subList[0] == holdJustOneRow[0] && subList[1] == holdJustOneRow[1])
                                    {
                                        tableDataListMySQLDB.RemoveAt(j);
                                        subList.Add(oleDBReader[i].ToString());
                                        tableDataListMySQLDB.Insert(j, subList);
                                        addedAllreadyToRow = true;
                                    }
                                }if(addedAllreadyToRow == false)
                                    {
                                        tableDataListMySQLDB.Add(holdJustOneRow);
                                         
                                        addedAllreadyToRow = false;
                                    }
                            }            
                        }
                    }
                }
                oleDBReader.Close();
                return tableDataListMySQLDB;
            }
            catch (Exception)
            {
                return new System.Collections.Generic.List<System.Collections.Generic.List<string>>();
            }
        }
    }        
}
