/*
 * Reads the first worksheet of a workbook loaded through ExcelLibrary into rows of cell strings,
 * and returns null if loading or reading throws.
 */
using System;
using System.Collections.Generic;
using ExcelLibrary.SpreadSheet;

namespace ImportExport
{
    public class Excel2003ImportExport
    {
        /// <summary>
        /// Reads a exchange file in to a list
        /// </summary>
        /// <param name="excelFileName"></param>
        /// <returns></returns>
        public static List<List<string>> ReadExcelFile(string excelFileName)
        {
            try
            {
                List<List<string>> records = new List<List<string>>();
                ExcelLibrary.SpreadSheet.Workbook excelWorkbook = ExcelLibrary.SpreadSheet.Workbook.Load(excelFileName);
                ExcelLibrary.SpreadSheet.Worksheet excelWorksheet = excelWorkbook.Worksheets[0];

                // Row indexes run from the first to the last used row. A row the sheet does not
                // hold still adds an empty list, so list positions keep matching sheet rows.
                for (int i = excelWorksheet.Cells.FirstRowIndex; i <= excelWorksheet.Cells.LastRowIndex; i++)
                {
                    List<string> row = new List<string>();
                    if (excelWorksheet.Cells.Rows.ContainsKey(i))
                    {
                        // Add the row if it is contained in the spreadsheet
                        Row excelWorksheetRow = excelWorksheet.Cells.Rows[i];
                        // Columns always start at 0 and run to that row's own last column, so rows
                        // can differ in length.
                        for (int j = 0; j <= excelWorksheetRow.LastColIndex; j++)
                        {
                            Cell cell = excelWorksheetRow.GetCell(j);
                            row.Add(cell.StringValue);
                        }
                    }

                    records.Add(row);
                }

                return records;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
