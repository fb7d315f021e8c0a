using System;
using System.Data.Odbc;
using System.Collections;

namespace AdminClient
{
	/// <summary>
	/// Static helpers for reading an Access .mdb file over ODBC.
	/// </summary>
	public class MDBDataBaseClass
	{
		public MDBDataBaseClass()
		{
		}
        
        // Funktion zum Öffnen in odbc connection
        public static OdbcConnection OpenMDBDataBase(string FileName)
        {
            // Any failure, such as a missing driver or file, gives null, so callers must check the
            // result. The caller owns the returned open connection and must close it.
            try
            {
                // The file name is put into the connection string as it is. A semicolon in it
                // would start a new keyword.
                string CONNSTRING = "Driver={Microsoft Access Driver (*.mdb)};Dbq=" + FileName;
                OdbcConnection  ODBCConn = new OdbcConnection(CONNSTRING);
                ODBCConn.Open();
                return ODBCConn;
            }
            catch(Exception)
            {
                return null;
            }
        }
        
        // Funktion zum Holen der Namen aller Tabellen einer geöffneten Datenbank
        public static ArrayList GetUserTableNamesOfODBCConnection(OdbcConnection ODBCConn)
        {
            ArrayList TableList = new ArrayList();
            try
            {
                // Only entries of type "TABLE" are returned. Views and system tables are left out.
                // On error the result is an empty list.
                System.Data.DataTable dt = ODBCConn.GetSchema("Tables");

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    System.Data.DataRow row = dt.Rows[i];
                    if(row["TABLE_TYPE"].Equals("TABLE"))
                    {
                        TableList.Add(row["TABLE_NAME"].ToString());
                    }
                }
            }
            catch(Exception)
            {
                return new ArrayList();
            }
            return TableList;
        }

        // Funktion zum Holen aller Datensätze einer Tabelle in einer geöffneten Datenbank
        public static ArrayList GetAllTableRowsOfODBCConnection(string TableName, OdbcConnection ODBCConn)
        {
            ArrayList DataArrayList = new ArrayList();
            try
            {
                OdbcCommand  ODBCCmd = ODBCConn.CreateCommand();
                // The name is bracket-quoted, with each "]" doubled, so names with spaces or
                // brackets still work.
                ODBCCmd.CommandText = "select * from [" + TableName.Replace("]", "]]") + "]";
                // The command and reader are disposed once all rows are read, so the connection
                // is free again afterwards.
                using(ODBCCmd)
                using(OdbcDataReader  ODBCReader = ODBCCmd.ExecuteReader())

                while(ODBCReader.Read())
                {
                    ArrayList TableDataArrayList = new ArrayList();
                    for(int i=0;i<=ODBCReader.FieldCount-1;i++)
                    {
                        // Empty and null values are kept as "", so the values of a row keep
                        // their column positions, and all rows have the same length.
                        TableDataArrayList.Add(ODBCReader[i].ToString());
                    }

                    DataArrayList.Add(TableDataArrayList);
                }

                return DataArrayList;
            }
            catch(Exception)
            {
                // Any error gives an empty list, the same as a table with no rows, so the caller
                // cannot tell the two apart.
                return new ArrayList();
            }
        }
	}
}
