// Stand-in for the ExcelLibrary spreadsheet classes, which no package registry serves.
// Only what ImportExport.Excel2003ImportExport.ReadExcelFile calls: load a workbook, take a
// worksheet, walk its rows and cells as text. The reading itself is done by ExcelDataReader.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace ExcelLibrary.SpreadSheet
{
	public class Workbook
	{
		public List<Worksheet> Worksheets = new List<Worksheet>();

		public static Workbook Load(string file)
		{
			Workbook workbook = new Workbook();
			using (FileStream stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					Worksheet sheet = new Worksheet();
					int rowIndex = 0;
					while (reader.Read())
					{
						Row row = new Row();
						for (int i = 0; i < reader.FieldCount; i++)
						{
							object value = reader.GetValue(i);
							// a date cell as its Excel day number, which the readers turn into a date
							if (value is DateTime) value = ((DateTime)value).ToOADate();
							if (value != null)
							{
								row.cells[i] = new Cell(Convert.ToString(value));
								row.LastColIndex = i;
							}
						}
						if (row.cells.Count > 0)
						{
							sheet.Cells.Rows[rowIndex] = row;
							sheet.Cells.LastRowIndex = rowIndex;
						}
						rowIndex++;
					}
					workbook.Worksheets.Add(sheet);
				}
				while (reader.NextResult());
			}
			return workbook;
		}
	}

	public class Worksheet
	{
		public CellCollection Cells = new CellCollection();
	}

	public class CellCollection
	{
		public int FirstRowIndex = 0;
		public int LastRowIndex = -1;
		public Dictionary<int, Row> Rows = new Dictionary<int, Row>();
	}

	public class Row
	{
		internal Dictionary<int, Cell> cells = new Dictionary<int, Cell>();
		public int LastColIndex = -1;

		/// <summary>an empty cell where the row has none</summary>
		public Cell GetCell(int index)
		{
			Cell cell;
			return cells.TryGetValue(index, out cell) ? cell : new Cell(string.Empty);
		}
	}

	public class Cell
	{
		public Cell(string value)
		{
			StringValue = value;
		}

		public string StringValue { get; private set; }
	}
}
