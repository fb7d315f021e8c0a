/*
 * Opens a Microsoft Access .mdb file over ODBC and reads its user tables as plain strings.
 * OpenMDBDataBase returns an already opened connection, which the caller passes to the other two
 * methods; none of them close it. Every method catches any exception and reports failure only as
 * null or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace AdminClient
{
    public class MDBDataBase
    {
        #region 建立对应ODBC的数据库文件的连接

        /// <summary>
        /// 打开一个ODBC数据访问文件
        /// </summary>
        public static OdbcConnection OpenMDBDataBase(string fileName)
        {
            try
            {
                // The file path is appended after Dbq= with nothing around it.
                string strConn = @"Driver={Microsoft Access Driver (*.mdb)};Dbq=" + fileName;
                OdbcConnection odbcConn = new OdbcConnection(strConn);
                odbcConn.Open();
                return odbcConn;
            }
            catch (Exception)
            {
                // Any failure to build or open the connection gives null, so callers must check
                // for null before using the result.
                return null;
            }
        }

        /// <summary>
        /// 获得ODBC数据库文件中所有表
        /// </summary>
        public static List<string> GetUserTableNamesOfODBCConnection(OdbcConnection odbcConn)
        {
            List<string> listName = new List<string>();
            try
            {
                DataTable SchemaTable = odbcConn.GetSchema("Tables");
                foreach (DataRow dr in SchemaTable.Rows)
                {
                    // GetSchema("Tables") can list other kinds of objects too; only rows whose
                    // TABLE_TYPE is exactly "TABLE" are kept.
                    if (dr["TABLE_TYPE"].ToString() == "TABLE")
                    {
                        listName.Add(dr["TABLE_NAME"].ToString());
                    }
                }
                return listName;
            }
            catch (Exception)
            {
                // An empty list means either no user tables or an error; callers cannot tell these
                // apart.
                return new List<string>();
            }
        }

        /// <summary>
        /// 获取ODBC连接中指定数据表的所有行的数据集
        /// </summary>
        public static List<List<string>> GetAllTableRowsOfODBCConnection(string tableName, OdbcConnection odbcConn)
        {
            List<List<string>> preview = new List<List<string>>();
            try
            {
                using (OdbcCommand cmd = odbcConn.CreateCommand())
                {
                    // Brackets delimit the name, and each ] is doubled so it stays inside them:
                    // a]b becomes [a]]b].
                    cmd.CommandText = "select * from [" + tableName.Replace("]", "]]") + "]";
                    using (OdbcDataReader odbcReader = cmd.ExecuteReader())
                    {
                        while (odbcReader.Read())
                        {
                            List<string> row = new List<string>();
                            // Each row has FieldCount entries, in the reader's column order.
                            for (int Index = 0; Index < odbcReader.FieldCount; Index++)
                            {
                                // Empty values are kept as blanks, so a value's position always
                                // maps to its column.
                                row.Add(odbcReader[Index].ToString());
                            }
                            preview.Add(row);
                        }
                    }
                }
                return preview;
            }
            catch (Exception)
            {
                // Rows already read are dropped when an error occurs partway through.
                return new List<List<string>>();
            }
        }

        #endregion
    }
}
