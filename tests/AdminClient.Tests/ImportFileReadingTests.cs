// Tests of ImportExport: the file formats that the member import and the school-file sync read.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using ImportExport;
using Xunit;

namespace AdminClient.Tests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own temporary name from a
	/// fresh GUID. The tests that write sheets append ".ods" or ".xlsx" to it.
	/// </summary>
	public class ImportFileReadingTests
	{
		private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		/// <summary>
		/// The empty middle cell must come back as "", which keeps the login in the third column.
		/// </summary>
		private readonly string[] expected = { "Lisa", "", "lisa.meier@example.org" };

		[Fact]
		public void CsvFieldsKeepASeparatorInsideQuotesAndAQuoteInsideText()
		{
			// The first line quotes a field that holds the separator. The second has an unquoted
			// field with a lone quote, which must stay as a plain character.
			File.WriteAllLines(file, new[] { "\"Meier; Lisa\";5a", "Tafel 12\" Zoll;5b" });

			List<List<string>> rows = CSVImport.ReadCSVFile(file, ';');
			// The file is deleted before the asserts, so a failing assertion does not leave it
			// behind.
			File.Delete(file);

			Assert.Equal(new[] { "Meier; Lisa", "5a" }, rows[0]);
			Assert.Equal(new[] { "Tafel 12\" Zoll", "5b" }, rows[1]);
		}

		[Fact]
		public void AnEmptyCellOfAnOdsOrXlsxSheetKeepsTheLaterValuesInTheirColumns()
		{
			// an .ods as office programs write it: the empty cell holds no paragraph
			using (ZipArchive zip = new ZipArchive(File.Create(file + ".ods"), ZipArchiveMode.Create))
			using (StreamWriter content = new StreamWriter(zip.CreateEntry("content.xml").Open(), Encoding.UTF8))
			{
				// The content.xml has a single row. Its middle cell is an empty table-cell element
				// with no text:p, between two cells that hold text.
				content.Write("<office:document-content xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:table=\"urn:oasis:names:tc:opendocument:xmlns:table:1.0\""
					+ " xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\"><office:body><office:spreadsheet><table:table table:name=\"T\"><table:table-row>"
					+ "<table:table-cell><text:p>Lisa</text:p></table:table-cell><table:table-cell/><table:table-cell><text:p>lisa.meier@example.org</text:p></table:table-cell>"
					+ "</table:table-row></table:table></office:spreadsheet></office:body></office:document-content>");
			}
			// The file is read only after both using blocks have closed the writer and the
			// archive, which completes the zip on disk.
			WebWeaverUserListTable ods = ODFImportExport.GetUserListFromODFFile(file + ".ods");

			NPOI.XSSF.UserModel.XSSFWorkbook book = new NPOI.XSSF.UserModel.XSSFWorkbook();
			NPOI.SS.UserModel.ISheet sheet = book.CreateSheet("Members");
			// Two rows are built. In row 0 cell 1 is never created. In row 1 it exists with a
			// style but no value. Both must read as "".
			for (int i = 0; i < 2; i++)
			{
				NPOI.SS.UserModel.IRow row = sheet.CreateRow(i);
				row.CreateCell(0).SetCellValue("Lisa");
				// in the second row the empty cell is there, only styled
				if (i == 1) row.CreateCell(1).CellStyle = book.CreateCellStyle();
				row.CreateCell(2).SetCellValue("lisa.meier@example.org");
			}
			using (FileStream stream = File.Create(file + ".xlsx")) book.Write(stream);
			WebWeaverUserListTable xlsx = Excel2007ImportExport.GetUserListfromExcelFile(file + ".xlsx");
			// The same file is read once as the member import does and once as the school-file
			// sync does.
			List<List<string>> exchangeFile = Excel2007ImportExport.ReadExcel2007File(file + ".xlsx");
			File.Delete(file + ".ods");
			File.Delete(file + ".xlsx");

			Assert.Equal(expected, ods.rows[0]);
			Assert.Equal(expected, xlsx.rows[0]);
			Assert.Equal(expected, exchangeFile[0]);
			// Row 1 covers the styled empty cell for both readers.
			Assert.Equal(expected, xlsx.rows[1]);
			Assert.Equal(expected, exchangeFile[1]);
		}

		[Fact]
		public void AStringOfSeveralFormattedRunsInAnXlsxSheetIsOneValue()
		{
			NPOI.XSSF.UserModel.XSSFWorkbook book = new NPOI.XSSF.UserModel.XSSFWorkbook();
			NPOI.SS.UserModel.IRow row = book.CreateSheet("Members").CreateRow(0);
			// "Lisa" in bold and " Meier" plain: one shared string of two runs
			NPOI.XSSF.UserModel.XSSFRichTextString name = new NPOI.XSSF.UserModel.XSSFRichTextString("Lisa Meier");
			NPOI.SS.UserModel.IFont bold = book.CreateFont();
			bold.IsBold = true;
			// ApplyFont(0, 4) covers characters 0 to 3, "Lisa", so the cell's shared string has a
			// bold run followed by a plain one. The readers must join them into "Lisa Meier".
			name.ApplyFont(0, 4, bold);
			row.CreateCell(0).SetCellValue(name);
			row.CreateCell(1).SetCellValue("lisa.meier@example.org");

			List<List<string>> exchangeFile;
			WebWeaverUserListTable xlsx = Read(book, out exchangeFile);

			Assert.Equal(new[] { "Lisa Meier", "lisa.meier@example.org" }, xlsx.rows[0]);
			Assert.Equal(new[] { "Lisa Meier", "lisa.meier@example.org" }, exchangeFile[0]);
		}

		[Fact]
		public void ANumberWithDecimalsOrAFormulaInAnXlsxSheetLeavesTheFileReadable()
		{
			NPOI.XSSF.UserModel.XSSFWorkbook book = new NPOI.XSSF.UserModel.XSSFWorkbook();
			NPOI.SS.UserModel.IRow row = book.CreateSheet("Members").CreateRow(0);
			row.CreateCell(0).SetCellValue("Lisa");
			// The number 1.5 must read back as the text "1.5" in the member import.
			row.CreateCell(1).SetCellValue(1.5);
			// The formula joins A1 and " Meier", giving "Lisa Meier".
			row.CreateCell(2).SetCellFormula("A1&\" Meier\"");
			// Evaluating the cell stores "Lisa Meier" as the formula's cached result in the
			// written file.
			book.GetCreationHelper().CreateFormulaEvaluator().EvaluateFormulaCell(row.GetCell(2));
			row.CreateCell(3).SetCellValue("lisa.meier@example.org");

			List<List<string>> exchangeFile;
			WebWeaverUserListTable xlsx = Read(book, out exchangeFile);

			// The member import list is checked only in columns 1 and 3, and the exchange file
			// only in columns 2 and 3.
			Assert.Equal("1.5", xlsx.rows[0][1]);
			Assert.Equal("lisa.meier@example.org", xlsx.rows[0][3]);
			Assert.Equal("Lisa Meier", exchangeFile[0][2]);
			Assert.Equal("lisa.meier@example.org", exchangeFile[0][3]);
		}

		[Fact]
		public void ABirthdayWithATimeInAnXlsxSchoolFileGivesItsDay()
		{
			NPOI.XSSF.UserModel.XSSFWorkbook book = new NPOI.XSSF.UserModel.XSSFWorkbook();
			NPOI.SS.UserModel.IRow row = book.CreateSheet("Schüler").CreateRow(0);
			row.CreateCell(0).SetCellValue("Meier");
			row.CreateCell(1).SetCellValue("Lisa");
			// a date cell holds the day count, here with half a day for 12 o'clock
			row.CreateCell(2).SetCellValue(new DateTime(2014, 3, 14, 12, 0, 0));
			row.CreateCell(3).SetCellValue("5a");

			List<List<string>> exchangeFile;
			// The user list is ignored; only the exchange file is checked.
			Read(book, out exchangeFile);

			// The expected day uses ToShortDateString of the current culture, so the 12 o'clock
			// part must be dropped. For example, 14 March 2014 12:00 must give the short date of
			// 14 March 2014.
			Assert.Equal(new[] { "Meier", "Lisa", new DateTime(2014, 3, 14).ToShortDateString(), "5a" }, exchangeFile[0]);
		}

		// writes the book as an .xlsx file and reads it as the member import and the school-file sync do
		private WebWeaverUserListTable Read(NPOI.XSSF.UserModel.XSSFWorkbook book, out List<List<string>> exchangeFile)
		{
			using (FileStream stream = File.Create(file + ".xlsx")) book.Write(stream);
			WebWeaverUserListTable xlsx = Excel2007ImportExport.GetUserListfromExcelFile(file + ".xlsx");
			exchangeFile = Excel2007ImportExport.ReadExcel2007File(file + ".xlsx");
			// The file is deleted before returning, so each call writes and removes its own copy.
			File.Delete(file + ".xlsx");
			return xlsx;
		}
	}
}
