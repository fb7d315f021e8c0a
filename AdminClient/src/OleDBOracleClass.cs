/*
 * Connects to Oracle through the MSDAORA OLE DB provider. It probes whether the provider can be
 * used, opens a connection from server, user and password, lists base tables and loads a table's
 * rows as ArrayLists of strings. The caller passes the opened connection into the two reading
 * methods and keeps ownership of it. Failures are swallowed as null for a connection and an empty
 * list for the readers, so an empty list does not tell an error apart from a table without data.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace AdminClient
{
public class OleDBOracleClass
{
	public OleDBOracleClass()
	{}

	/// <summary>
	/// Opens and closes a connection with fixed values only to see how it fails. It returns false
	/// only when the exception text contains "Version 7.3.3"; success and every other failure, such
	/// as a refused login or an unknown server, return true.
	/// </summary>
	public static System.Boolean TestForOracleDataProviderAvaiability()
	{
		try
		{
			System.String ConnectionString = @"Provider=MSDAORA; Data Source=localhost; User Id=test; Password=test";
			OleDbConnection t = new OleDbConnection(ConnectionString);
			t.Open();
			t.Close();
			return true;
		}
		catch (System.Exception e)
		{
			if (e.ToString().Contains("Version 7.3.3") == true)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Takes no database name; the server name goes in as the Data Source. Returns an open
	/// connection, or null on any failure, so callers must check.
	/// </summary>
	public static OleDbConnection OpenOracleDataBase(System.String ServerName, 
										System.String UserName, 
										System.String Password)
	{
		try
		{
			System.String ConnectionString = @"Provider=MSDAORA; Data Source=" +
											ServerName + 
											"; User Id=" +
											UserName + 
											"; Password=" + 
											Password;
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
			// Only schema rows whose TABLE_TYPE equals "TABLE" are kept, which leaves out views
			// and system tables. A null or closed connection lands in the catch and gives an empty
			// list.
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
	/// Guards the SELECT below, where the name is concatenated into the command text. Only letters,
	/// digits and _ . $ # @ pass, so "APP.USERS" is accepted and "EMP; x" is rejected.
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
				// Wide tables give one list per row holding its non-empty values, so a null in the
				// middle shifts the later values left.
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
				// earlier list only adds its last column to that list; for example, (a,b,x) and
				// (a,b,y) become [a,b,x,y]. A non-matching row becomes a new list. Tables with one
				// or two columns give no rows at all.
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
			// Only the reader is closed; the connection passed in stays open for the caller.
			if (oleDBDataReader != null)
			{
				oleDBDataReader.Close();
			}
		}
	}
}
}
