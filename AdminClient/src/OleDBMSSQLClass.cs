/*
 * Reads data from a SQL Server database over OLE DB. One method opens a connection, one lists its
 * base tables, and one loads every row of a chosen table as an ArrayList of strings. The caller
 * owns the connection and must close it; only the data reader is closed here. Every failure is
 * swallowed and gives null for the connection or an empty list for the readers, so an empty result
 * can mean either no data or an error.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace AdminClient
{
public class OleDBMSSQLClass
{
	public OleDBMSSQLClass()
	{}

	/// <summary>
	/// Returns an open connection, or null if opening it fails for any reason, so callers have to
	/// check for null. The builder quotes the values, so a ';' inside them cannot split the
	/// connection string.
	/// </summary>
	public static OleDbConnection OpenMSSQLDataBase(System.String ServerName, 
		System.String DataBase,
		System.String UserName, 
		System.String Password)
	{
		try
		{
			OleDbConnectionStringBuilder Builder = new OleDbConnectionStringBuilder();
			Builder.Provider = "SQLOLEDB";
			Builder["Data Source"] = ServerName;
			Builder["Initial Catalog"] = DataBase;
			Builder["User ID"] = UserName;
			Builder["Password"] = Password;
			System.String ConnectionString = Builder.ConnectionString;

			OleDbConnection t = new OleDbConnection(ConnectionString);
			t.Open();
			return t;
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	public static ArrayList GetUserTableNamesOfODBCConnection(OleDbConnection OleDBConn)
	{
		ArrayList TableNames = new ArrayList();
		try
		{
			// Schema rows also cover views and system tables, so only rows whose TABLE_TYPE is
			// exactly "TABLE" are kept. A null or closed connection throws here and yields an
			// empty list.
			DataTable dt = OleDBConn.GetSchema("Tables");
			

			for (System.Int32 i = 0; i <= dt.Rows.Count - 1; i++)
			{
				DataRow t = dt.Rows[i];
				if (t["TABLE_TYPE"].Equals("TABLE") == true)
				{
					TableNames.Add(t["TABLE_NAME"].ToString());
				}
			}
		}
		catch (System.Exception)
		{
			return new ArrayList();
		}
		return TableNames;
	}

	/// <summary>
	/// The name is pasted into the SELECT text, so only letters, digits and _ . $ # @ are accepted:
	/// "dbo.Users" passes, while "[My Table]" or a name with a space or semicolon is rejected.
	/// </summary>
	private static System.Boolean IsPlainTableName(System.String TableName)
	{
		if (System.String.IsNullOrEmpty(TableName) == true)
		{
			return false;
		}
		foreach (System.Char c in TableName)
		{
			if (System.Char.IsLetterOrDigit(c) == false && c != '_' && c != '.' && c != '$' && c != '#' && c != '@')
			{
				return false;
			}
		}
		return true;
	}
	
		public static ArrayList GetAllTableRowsOfODBCConnection(System.String TableName, OleDbConnection OleDBConn)
	{
		ArrayList TableRows = new ArrayList();
		OleDbDataReader oleDBDataReader = null;

		try
		{
			if (IsPlainTableName(TableName) == false)
			{
				return new ArrayList();
			}
			OleDbCommand oleDBCmd= OleDBConn.CreateCommand();
			oleDBCmd.CommandText = "select * from " + TableName;
			oleDBDataReader = oleDBCmd.ExecuteReader();
			System.Int32 FCount = oleDBDataReader.FieldCount;

			while (oleDBDataReader.Read() == true)
			{
				// Tables with more than four columns give one list per row. Empty values,
				// including database nulls, are dropped, so later values move to lower positions.
				if(FCount > 4)
				{
					ArrayList TableRow = new ArrayList();
				
					for (System.Int32 t = 0; t <= oleDBDataReader.FieldCount - 1; t++)
					{	
						if(oleDBDataReader[t].ToString().Equals("") == false) 
						{
							TableRow.Add(oleDBDataReader[t].ToString());
						}
					}
				
					TableRows.Add(TableRow);
				}
				
				// With three or four columns, a row whose first two non-empty values match an
				// earlier list only appends its last column to that list. For example, (a,b,x)
				// then (a,b,y) give [a,b,x,y]; with four columns, (a,b,c,x) then (a,b,d,y) give
				// [a,b,c,x,y]. Tables with one or two columns yield no rows.
				if((FCount.Equals(3) == true) || (FCount.Equals(4) == true) )
				{
					System.Boolean Found = false;
					ArrayList TableRow = new ArrayList();
				
					for (System.Int32 t = 0; t <= oleDBDataReader.FieldCount - 1; t++)
					{
						if(oleDBDataReader[t].ToString().Equals("") == false) 
						{
							TableRow.Add(oleDBDataReader[t].ToString());
						}
						
						// True only for the last column, when TableRow already holds the first two
						// values to compare; every earlier list that matches receives the value.
						if (t > FCount - 2)
						{
							for (System.Int32 newt = 0; newt <= TableRows.Count - 1; newt++)
							{
								ArrayList t1 = (ArrayList)TableRows[newt];
							
								if (FCount.Equals(3) == true)
								{
									if (TableRow.Count > 1 && t1.Count > 1 && (t1[0].ToString().Equals(TableRow[0].ToString()) == true &&
										t1[1].ToString().Equals(TableRow[1].ToString()) == true))
									{
										TableRows.RemoveAt(newt);
										t1.Add(oleDBDataReader[t].ToString());
										TableRows.Insert(newt, t1);
										Found = true;
									}
								}
							
								if (FCount.Equals(4) == true)
								{
									if (TableRow.Count > 1 && t1.Count > 1 && (t1[0].ToString().Equals(TableRow[0].ToString()) == true &&
										t1[1].ToString().Equals(TableRow[1].ToString()) == true))
									{
										TableRows.RemoveAt(newt);
										t1.Add(oleDBDataReader[t].ToString());
										TableRows.Insert(newt, t1);
										Found = true;
									}
								}
							}
						}
					}
									
					if(Found.Equals(false) == true)
					{
						TableRows.Add(TableRow);
						Found = false;
					}
				}
				
			}
			return TableRows;
		}
		catch (System.Exception)
		{
			return new ArrayList();
		}
		finally
		{
			if (oleDBDataReader != null)
			{
				oleDBDataReader.Close();
			}
		}
	}
}
}
