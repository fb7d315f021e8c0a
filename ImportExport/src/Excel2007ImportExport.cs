/*
 * Reads and writes xlsx workbooks by handling their zipped XML parts directly. Import extracts the
 * workbook into a temp directory and reads xl/sharedStrings.xml into a string list first; only
 * then does it read xl/worksheets/sheet1.xml, whose shared-string cells hold indexes into that
 * list. ReadSheetValues fills a WebWeaverUserListTable, while ReadValues fills a plain list that
 * keeps row gaps and turns untyped numbers into dates. Export copies an embedded template workbook
 * out and extracts it. It then replaces the template's shared strings and first sheet with parts
 * built from the data and zips the folder back under the target name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using MideTec;

namespace ImportExport
{
    public class Excel2007ImportExport
    {
        #region Export userlist to Excel 2007 file
        /// <summary>
        /// Deletes every file, then recurses into each subdirectory, then removes the directory
        /// itself. The non-recursive Directory.Delete succeeds only because the loops have emptied
        /// the directory first. A file that cannot be deleted throws and stops the walk partway.
        /// </summary>
        public static void DeleteDirectoryContents(string directory)
        {
            DirectoryInfo d = new DirectoryInfo(directory);
            foreach (FileInfo f in d.GetFiles())
            {
                f.Delete();
            }
            foreach (DirectoryInfo sd in d.GetDirectories())
            {
                DeleteDirectoryContents(sd.FullName);
            }
            Directory.Delete(directory);
        }

        public static void UnzipFile(string zipFileName, string targetDirectory)
        {
            // Every entry is checked before anything is written. An archive with even one entry
            // resolving outside targetDirectory is therefore rejected whole with an IOException,
            // and nothing is extracted.
            EnsureEntriesStayInside(zipFileName, targetDirectory);
            FastZip fz = new FastZip();
            fz.ExtractZip(zipFileName, targetDirectory, null);
        }

        private static void EnsureEntriesStayInside(string zipFileName, string targetDirectory)
        {
            // The trailing separator makes the prefix test match whole folder names: with target
            // /tmp/out, a path /tmp/output/a would otherwise pass.
            string basePath = Path.GetFullPath(targetDirectory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // Paths compare case-insensitively when the separator is a backslash, as on Windows,
            // and exactly otherwise.
            StringComparison comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

            ZipFile zf = new ZipFile(zipFileName);
            try
            {
                foreach (ZipEntry entry in zf)
                {
                    // GetFullPath folds .. segments, so entry ../a.txt under /tmp/out/ resolves to
                    // /tmp/a.txt and fails the prefix test.
                    string destination = Path.GetFullPath(Path.Combine(basePath, entry.Name));
                    if (!destination.StartsWith(basePath, comparison))
                    {
                        throw new IOException("Zip entry is outside of the target directory: " + entry.Name);
                    }
                }
            }
            finally
            {
                // Closing in finally releases the archive file both after a full pass and after
                // the throw.
                zf.Close();
            }
        }

        public static void ZipDirectory(string sourceDirectory, string zipFileName)
        {
            FastZip fz = new FastZip();
            // Packs the folder recursively with no file filter, so the subfolders of the extracted
            // template (such as xl) go back into the archive.
            fz.CreateZip(zipFileName, sourceDirectory, true, null);
        }

        public static List<string> ReadStringTable(Stream input)
        {
            List<string> result = new List<string>();

            XmlTextReader reader = new XmlTextReader(input);
            reader.MoveToContent();

            // Each si element starts a new, empty entry and every t element after it appends its
            // text, so an entry is the concatenation of its runs. Entries keep document order,
            // which is the order the worksheet's shared-string indexes refer to.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "si")
                {
                    result.Add(string.Empty);
                }
                else if (reader.NodeType == XmlNodeType.Element && reader.Name == "t")
                {
                    // an entry with mixed formatting holds its text in several runs
                    result[result.Count - 1] += reader.ReadElementString();
                }
            }

            return result;
        }

        public static List<string> CreateStringTables(List<List<string>> data, out Dictionary<string, int> lookupTable)
        {
            List<string> result = new List<string>();
            lookupTable = new Dictionary<string, int>();

            // Each distinct value is stored once, at the index of its first appearance, and the
            // lookup maps it to that index. Rows [a, b] and [b, c] give table [a, b, c] with a→0,
            // b→1, c→2.
            foreach (List<string> rows in data)
            {
                foreach (string item in rows)
                {
                    if (!lookupTable.ContainsKey(item))
                    {
                        lookupTable.Add(item, result.Count);
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        public static void WriteStringTable(Stream output, List<string> strTable)
        {
            XmlTextWriter writer = new XmlTextWriter(output, Encoding.UTF8);
            writer.WriteStartDocument(true);

            writer.WriteStartElement("sst");
            writer.WriteAttributeString("xmlns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            writer.WriteAttributeString("count", strTable.Count.ToString());
            writer.WriteAttributeString("uniqueCount", strTable.Count.ToString());

            // One si/t pair is written per string in list order, so index i in the sheet resolves
            // back to strTable[i] when read again.
            for (int i = 0; i < strTable.Count; i++)
            {
                writer.WriteStartElement("si");
                writer.WriteStartElement("t");
                writer.WriteString(strTable[i]);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            // Closing the writer also closes output. The export path does not close these
            // FileStreams itself before zipping and deleting the folder.
            writer.Close();
        }

        public static string RowColumnToPosition(int row, int column)
        {
            // Both indexes are zero-based: row 1, column 2 gives C2.
            return ColumnIndexToName(column) + RowIndexToName(row);
        }

        public static string ColumnIndexToName(int columnIndex)
        {
            // The last letter is the index modulo 26, and a leading letter comes from the
            // quotient. Index 0 gives A, 25 gives Z, 26 gives AA, and 27 gives AB (27 % 26 = 1 →
            // B, 27 / 26 = 1 → A).
            char symbol = (char)(65 + columnIndex % 26);
            columnIndex = columnIndex / 26;
            if (columnIndex == 0)
            {
                return symbol.ToString();
            }
            else
            {
                char rest = (char)(64 + columnIndex);
                return rest.ToString() + symbol.ToString();
            }
        }

        public static string RowIndexToName(int rowIndex)
        {
            // Sheet rows are numbered from 1, so list index 0 is row 1.
            return (rowIndex + 1).ToString();
        }

        public static void WriteWorksheet(Stream output, List<List<string>> data, Dictionary<string, int> lookupTable)
        {
            XmlTextWriter writer = new XmlTextWriter(output, Encoding.UTF8);
            // Empty data makes this index -1, which throws before any XML is written.
            List<string> lastRow = data[data.Count - 1];
            writer.WriteStartDocument(true);
            writer.WriteStartElement("worksheet");
            writer.WriteAttributeString("xmlns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            writer.WriteAttributeString("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            writer.WriteStartElement("dimension");
            // The dimension runs from A1 to a cell set by the row count and the length of the last
            // row. Two rows, the last holding three values, give A1:C2.
            string p = RowColumnToPosition(data.Count - 1, lastRow.Count - 1);
            writer.WriteAttributeString("ref", "A1:" + p);
            writer.WriteEndElement();
            writer.WriteStartElement("sheetViews");
            writer.WriteStartElement("sheetView");
            writer.WriteAttributeString("tabSelected", "1");
            writer.WriteAttributeString("workbookViewId", "0");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("sheetFormatPr");
            writer.WriteAttributeString("defaultRowHeight", "15");
            writer.WriteEndElement();
            // The child order dimension, sheetViews, sheetFormatPr, sheetData, pageMargins follows
            // the sequence the SpreadsheetML schema requires, so any new element must go at its
            // schema place.
            writer.WriteStartElement("sheetData");
            WriteWorksheetData(writer, data, lookupTable);
            writer.WriteEndElement();
            writer.WriteStartElement("pageMargins");
            writer.WriteAttributeString("left", "0.7");
            writer.WriteAttributeString("right", "0.7");
            writer.WriteAttributeString("top", "0.75");
            writer.WriteAttributeString("bottom", "0.75");
            writer.WriteAttributeString("header", "0.3");
            writer.WriteAttributeString("footer", "0.3");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
        }

        public static void WriteWorksheetData(XmlTextWriter writer, List<List<string>> data, Dictionary<string, int> lookupTable)
        {
            // This first pass finds the widest row; its length becomes the span written on every
            // row.
            int columns = 0;
            foreach (List<string> r in data)
            {
                if (r.Count > columns)
                {
                    columns = r.Count;
                }
            }
            int column = columns;
            for (int rowIndex = 0; rowIndex < data.Count; rowIndex++)
            {
                writer.WriteStartElement("row");
                string v = RowIndexToName(rowIndex);
                writer.WriteAttributeString("r", v);
                writer.WriteAttributeString("spans", "1:" + column.ToString());
                List<string> row = data[rowIndex];
                // Only the values a row holds are written; shorter rows simply end early, with no
                // empty cells padded in.
                for (int columnIndex = 0; columnIndex < row.Count; columnIndex++)
                {
                    string value = row[columnIndex];
                    writer.WriteStartElement("c");
                    v = RowColumnToPosition(rowIndex, columnIndex);
                    writer.WriteAttributeString("r", v);
                    // Every cell is written as a shared-string reference, numbers included. So
                    // lookupTable must come from CreateStringTables over this same data, or a
                    // missing value throws KeyNotFoundException. Example: value b with lookup b→1
                    // at row 0, column 1 becomes cell B1 holding 1.
                    writer.WriteAttributeString("t", "s");
                    value = lookupTable[value].ToString();
                    writer.WriteStartElement("v");
                    writer.WriteString(value);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
        #endregion Export userlist to Excel 2007 file

        #region Import userlist from Excel 2007 file
        public static WebWeaverUserListTable ReadSheetValues(Stream input, List<string> stringTable)
        {
            WebWeaverUserListTable result = new WebWeaverUserListTable();
            List<string> row = null;
            int rowIndex = 0;
            string type = string.Empty;
            int index = 0;

            XmlTextReader reader = new XmlTextReader(input);
            reader.MoveToContent();

            // Each row element appends a new row to the table, and each c element's value goes
            // into the latest row. The row's own r number is ignored, so a sheet row that is
            // absent leaves no empty row here.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "row":
                            rowIndex = result.CreateNewRow();
                            row = result.rows[rowIndex];
                            break;
                        case "c":
                            FillUpToColumn(row, reader.GetAttribute("r"));
                            type = reader.GetAttribute("t");
                            // A self-closing cell has no value; the padding already done keeps
                            // later cells in their columns.
                            if (reader.IsEmptyElement)
                                break;
                            // A value is taken only when the node right after the cell's start tag
                            // is a v element. A cell whose first child is anything else, such as a
                            // formula, adds nothing.
                            reader.Read();
                            if (reader.Name == "v")
                            {
                                string val = reader.ReadElementString();
                                // Typed cells add a value only for t="s", where the text is an
                                // index into stringTable ("4" → stringTable[4]); other types add
                                // nothing. Untyped cells add their text unchanged.
                                if (type != null)
                                {
                                    if (type == "s")
                                    {
                                        // A non-numeric index or one past the end of stringTable
                                        // throws out of this method. The caller's catch then turns
                                        // that into null.
                                        index = Int32.Parse(val);
                                        row.Add(stringTable[index]);
                                    }
                                }
                                else
                                {
                                    row.Add(val);
                                }
                            }
                            break;
                    }
                }
            }

            return result;
        }

        public static WebWeaverUserListTable GetUserListfromExcelFile(string fileName)
        {
            string tempDirectory = string.Empty;
            FileStream fileAsStream = null;
            try
            {
                // The archive is extracted straight into this directory rather than a subfolder,
                // so its xl folder lands at the temp root. That xl folder is the only part removed
                // afterwards.
                if (WebweaverConfigurationClass.osVersion == "Windows")
                {
                    tempDirectory = Environment.GetEnvironmentVariable("tmp");
                }
                else
                {
                    tempDirectory = WebweaverResources.directorySeparator + "tmp";
                }
                
                UnzipFile(fileName, tempDirectory);
                fileAsStream = new FileStream(Path.Combine(tempDirectory, "xl", "sharedStrings.xml"), FileMode.Open, FileAccess.Read);
                // The shared strings are read before the sheet because sheet cells of type s are
                // indexes into this list. A workbook without sharedStrings.xml fails here, and the
                // method returns null.
                List<string> stringTable = ReadStringTable(fileAsStream);
                fileAsStream.Close();
                fileAsStream = new FileStream(Path.Combine(tempDirectory, "xl", "worksheets", "sheet1.xml"), FileMode.Open, FileAccess.Read);
                WebWeaverUserListTable sheet = ReadSheetValues(fileAsStream, stringTable);
                fileAsStream.Close();

                DeleteDirectoryContents(Path.Combine(tempDirectory, "xl"));
                return sheet;
            }
            catch (Exception)
            {
                // Any failure returns null after closing the open stream and trying to remove the
                // extracted xl folder. An error while deleting is ignored, so null is still
                // returned.
                if (fileAsStream != null)
                {
                    fileAsStream.Close();
                }
                if (Directory.Exists(tempDirectory + "/xl"))
                {
                    try
                    {
                        DeleteDirectoryContents(tempDirectory + "/xl");
                    }
                    catch (Exception)
                    {

                    }
                }

                return null;
            }
            finally
            {
                // Closing an already closed FileStream does nothing, so this repeat after the try
                // and catch has no further effect.
                if (fileAsStream != null)
                {
                    fileAsStream.Close();
                }
            }
        }
        #endregion Import userlist from Excel 2007 file

        #region Export userlist to Excel 2007 file
        public static bool WriteUserListToExcelFile(string fileName, List<List<string>> allExportingUserRows)
        {

            // Both branches run the same steps and differ only in the temp directory and the
            // separator in the concatenated paths. A change to one must be made in the other too.
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                string tempDirectory = Environment.GetEnvironmentVariable("tmp");

                try
                {
                    #region get template from resources
                    // The template workbook is embedded in this assembly and is written out to a
                    // temp file so UnzipFile can extract it. A missing resource gives a null
                    // stream, which throws on the next line and lands in the catch.
                    Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ImportExport.Template.xlsx");
                    byte[] manifestResourceBytes = new Byte[manifestResourceStream.Length];
                    manifestResourceStream.Read(manifestResourceBytes, 0, (int)manifestResourceStream.Length - 1);
                    FileStream manifestFile = new FileStream(tempDirectory + "\\WebWeaverTemplate.xlsx", FileMode.Create);
                    manifestFile.Write(manifestResourceBytes, 0, manifestResourceBytes.Length);
                    manifestFile.Flush();
                    manifestFile.Close();
                    #endregion

                    UnzipFile(tempDirectory + "\\WebWeaverTemplate.xlsx", tempDirectory + "\\WebWeaver_TEMP");

                    Dictionary<string, int> lookupTable;
                    List<string> stringTable = CreateStringTables(allExportingUserRows, out lookupTable);
                    // FileMode.Create truncates the template's sharedStrings.xml, and later
                    // sheet1.xml, so both are replaced by parts built from the data. All other
                    // template parts stay as extracted.
                    FileStream stringTableAsStream = new FileStream(tempDirectory + "\\WebWeaver_TEMP\\xl\\sharedStrings.xml", FileMode.Create);
                    WriteStringTable(stringTableAsStream, stringTable);

                    // WriteStringTable has already closed the previous stream, so the variable is
                    // reused for the sheet.
                    stringTableAsStream = new FileStream(tempDirectory + "\\WebWeaver_TEMP\\xl\\worksheets\\sheet1.xml", FileMode.Create);
                    WriteWorksheet(stringTableAsStream, allExportingUserRows, lookupTable);

                    // Zipping comes after both Write methods have closed their files, so the
                    // archive holds the finished parts.
                    ZipDirectory(tempDirectory + "\\WebWeaver_TEMP", fileName);
                    Directory.Delete(tempDirectory + "\\WebWeaver_TEMP", true);
                    File.Delete(tempDirectory + "\\WebWeaverTemplate.xlsx");
                    return true;
                }
                catch (Exception)
                {
                    // On any failure the temp folder and template copy are removed if present, and
                    // the user gets an error box naming the target file. The method then falls
                    // through to return false. An error while deleting here is not caught.
                    if (Directory.Exists(tempDirectory + "\\WebWeaver_TEMP"))
                    {
                        Directory.Delete(tempDirectory + "\\WebWeaver_TEMP", true);
                    }

                    if (File.Exists(tempDirectory + "\\WebWeaverTemplate.xlsx"))
                    {
                        File.Delete(tempDirectory + "\\WebWeaverTemplate.xlsx");
                    }

                    MessageBox.Show(WebweaverResources.GetString("Filestorage.Excel2007ImportExport.Error.Text") + fileName, WebweaverResources.GetString("Filestorage.Excel2007ImportExport.Error.Titel"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Same steps as the Windows branch, with / in the paths.
                string tempDirectory = WebweaverResources.directorySeparator +  "tmp";
                try
                {
                    #region get template from resources
                    Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ImportExport.Template.xlsx");
                    byte[] manifestResourceBytes = new Byte[manifestResourceStream.Length];
                    manifestResourceStream.Read(manifestResourceBytes, 0, (int)manifestResourceStream.Length - 1);
                    FileStream manifestFile = new FileStream(tempDirectory + "/WebWeaverTemplate.xlsx", FileMode.Create);
                    manifestFile.Write(manifestResourceBytes, 0, manifestResourceBytes.Length);
                    manifestFile.Flush();
                    manifestFile.Close();
                    #endregion

                    UnzipFile(tempDirectory + "/WebWeaverTemplate.xlsx", tempDirectory + "/WebWeaver_TEMP");

                    Dictionary<string, int> lookupTable;
                    List<string> stringTable = CreateStringTables(allExportingUserRows, out lookupTable);
                    FileStream stringTableAsStream = new FileStream(tempDirectory + "/WebWeaver_TEMP/xl/sharedStrings.xml", FileMode.Create);
                    WriteStringTable(stringTableAsStream, stringTable);

                    stringTableAsStream = new FileStream(tempDirectory + "/WebWeaver_TEMP/xl/worksheets/sheet1.xml", FileMode.Create);
                    WriteWorksheet(stringTableAsStream, allExportingUserRows, lookupTable);

                    ZipDirectory(tempDirectory + "/WebWeaver_TEMP", fileName);
                    Directory.Delete(tempDirectory + "/WebWeaver_TEMP", true);
                    File.Delete(tempDirectory + "/WebWeaverTemplate.xlsx");
                    return true;
                }
                catch (Exception)
                {
                    if (Directory.Exists(tempDirectory + "/WebWeaver_TEMP"))
                    {
                        Directory.Delete(tempDirectory + "/WebWeaver_TEMP", true);
                    }

                    if (File.Exists(tempDirectory + "/WebWeaverTemplate.xlsx"))
                    {
                        File.Delete(tempDirectory + "/WebWeaverTemplate.xlsx");
                    }

                    MessageBox.Show(WebweaverResources.GetString("Filestorage.Excel2007ImportExport.Error.Text") + fileName, WebweaverResources.GetString("Filestorage.Excel2007ImportExport.Error.Titel"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Reached only after a failure shown in a message box, since both success paths return
            // true.
            return false;
        }
        #endregion Export userlist to Excel 2007 file

        #region Import "ExchangeFile" from Excel 2007 file
        public static List<List<string>> ReadExcel2007File(string fileName)
        {
            // Uses the same extraction and reading order as GetUserListfromExcelFile. The sheet,
            // however, goes through ReadValues, which keeps empty sheet rows and converts untyped
            // numbers to dates.
            if (WebweaverConfigurationClass.osVersion == "Windows")
            {
                string tempDirectory = Environment.GetEnvironmentVariable("tmp");
                
                FileStream sheetAsStream = null;
                FileStream stringTableAsStream = null;
                try
                {
                    UnzipFile(fileName, tempDirectory);

                    #region read sring table

                    stringTableAsStream = new FileStream(tempDirectory + "\\xl\\sharedStrings.xml", FileMode.Open, FileAccess.Read);
                    List<string> stringTable = ReadStringTable(stringTableAsStream);
                    stringTableAsStream.Close();
                    #endregion

                    #region read sheet
                    sheetAsStream = new FileStream(tempDirectory + "\\xl\\worksheets\\sheet1.xml", FileMode.Open, FileAccess.Read);
                    List<List<string>> data = ReadValues(sheetAsStream, stringTable);
                    sheetAsStream.Close();
                    #endregion            

                    #region Delete temp files
                    DeleteDirectoryContents(tempDirectory + "\\xl");
                    #endregion
                    return data;
                }
                catch (Exception)
                {

                    // Failure returns null. Removing the extracted xl folder is attempted, and any
                    // error from it is ignored.
                    if (Directory.Exists(tempDirectory + "\\xl"))
                    {
                        try
                        {
                            DeleteDirectoryContents(tempDirectory + "\\xl");
                        }
                        catch (Exception)
                        {

                        }
                    }
                    return null;
                }
                finally
                {
                    // The finally closes whichever stream an exception left open; closing one that
                    // is already closed does nothing.
                    if (sheetAsStream != null)
                    {
                        sheetAsStream.Close();
                    }

                    if (stringTableAsStream != null)
                    {
                        stringTableAsStream.Close();
                    }
                }
            }
            else
            {
                // Same steps as the Windows branch, with / in the paths.
                string tempDirectory = WebweaverResources.directorySeparator + "tmp";

                try
                {
                    UnzipFile(fileName, tempDirectory);

                    #region read sring table
                    FileStream stringTableAsStream = new FileStream(tempDirectory + "/xl/sharedStrings.xml", FileMode.Open, FileAccess.Read);
                    List<string> stringTable = ReadStringTable(stringTableAsStream);
                    stringTableAsStream.Close();
                    #endregion

                    #region read sheet
                    FileStream sheetAsStream = new FileStream(tempDirectory + "/xl/worksheets/sheet1.xml", FileMode.Open, FileAccess.Read);
                    List<List<string>> data = ReadValues(sheetAsStream, stringTable);
                    sheetAsStream.Close();
                    #endregion            

                    #region Delete temp files
                    DeleteDirectoryContents(tempDirectory + "/xl");
                    #endregion
                    return data;
                }
                catch (Exception)
                {

                    if (Directory.Exists(tempDirectory + "/xl"))
                    {
                        try
                        {
                            DeleteDirectoryContents(tempDirectory + "/xl");
                        }
                        catch (Exception)
                        {

                        }
                    }
                    return null;
                }
            }
        }

        // An empty cell is left out of the sheet (or written without a value and skipped), so the
        // row is filled up with empty values to the column of the cell reference (e.g. "C2" is the
        // third column).
        private static void FillUpToColumn(List<string> row, string cellReference)
        {
            // Letters are read as a base-26 number with A = 1, up to the first non-letter: AB2
            // gives 1 × 26 + 2 = 28. A null or letterless reference gives 0, which pads nothing.
            int column = 0;
            foreach (char letter in cellReference ?? string.Empty)
            {
                if (letter < 'A' || letter > 'Z')
                    break;
                column = column * 26 + letter - 'A' + 1;
            }
            // Padding stops at column - 1 so that the value the caller adds next lands at index
            // column - 1. A row already that long is left as it is.
            while (row.Count < column - 1)
                row.Add(string.Empty);
        }

        public static List<List<string>> ReadValues(Stream input, List<string> stringTable)
        {
            int row = 0;
            string rowIndex = string.Empty;
            string type = string.Empty;
            List<List<string>> result = new List<List<string>>();
            List<string> currentRow = null;
            // Rows are collected by their r attribute text and placed into result only after the
            // whole sheet is read. A duplicate r makes Add throw, and a missing r makes
            // Int32.Parse throw.
            Dictionary<string, List<string>> verifyValues = new Dictionary<string, List<string>>();

            XmlTextReader reader = new XmlTextReader(input);
            reader.MoveToContent();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "row":
                            rowIndex = reader.GetAttribute("r");
                            // row ends as the highest row number seen, which sets how many rows
                            // the result has.
                            if (Int32.Parse(rowIndex) > row)
                            {
                                row = Int32.Parse(rowIndex);
                            }

                            currentRow = new List<string>();
                            verifyValues.Add(rowIndex, currentRow);
                            break;
                        case "c":
                            FillUpToColumn(currentRow, reader.GetAttribute("r"));
                            type = reader.GetAttribute("t");
                            if (reader.IsEmptyElement)
                                break;
                            // For typed cells, ReadToDescendant moves to the v element. Type s
                            // maps the value through stringTable, while every other type (such as
                            // str or b) keeps the raw text.
                            if (type != null)
                            {
                                // a formula cell (t="str") holds its formula before its value
                                reader.ReadToDescendant("v");
                                string val = reader.ReadElementString();

                                if (type == "s")
                                {
                                    int intValue = Convert.ToInt32(val);
                                    currentRow.Add(stringTable[intValue]);
                                }
                                else
                                {
                                    currentRow.Add(val);
                                }
                            }
                            else
                            {
                                // An untyped value is read as a day number: the number minus 2 is
                                // added to 1 January 1900, so 3 becomes 2 January 1900. The date
                                // is then written in the current culture's short date format. Text
                                // that is not a number, or a cell without v right after its start
                                // tag, throws; the exception is swallowed and nothing is added.
                                reader.Read();
                                try
                                {
                                    string val = reader.ReadElementString();
                                    if (val != string.Empty)
                                    {
                                        DateTime d = new DateTime(1900, 1, 1);
                                        d = d.AddDays(Double.Parse(val, System.Globalization.CultureInfo.InvariantCulture) - 2);
                                        currentRow.Add(d.ToShortDateString());
                                    }
                                }
                                catch
                                {
                                }
                            }
                            break;
                    }
                }
            }

            // Result rows run from 1 to the highest r, and numbers with no row element become
            // empty lists. Rows 1 and 3 alone give [row 1, empty, row 3], so list index i holds
            // sheet row i + 1.
            for (int i = 1; i <= row; i++)
            {
                if (verifyValues.ContainsKey(i.ToString()))
                {
                    if (verifyValues[i.ToString()] != null)
                    {
                        result.Add(verifyValues[i.ToString()]);
                    }
                }
                else
                {
                    result.Add(new List<string>());
                }
            }
            return result;
        }
        #endregion Import "ExchangeFile" from Excel 2007 file
    }
}
