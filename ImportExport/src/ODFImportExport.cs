/*
 * Reads and writes OpenDocument spreadsheets through AODL. Import loads the file, takes the first
 * table and copies each cell's first paragraph text into a WebWeaverUserListTable, row by row.
 * Export creates and saves a new document and loads it back. It then replaces its tables with one
 * built from the rows and saves again. On failure import shows the exception in a message box and
 * returns null; export shows an error box and returns false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using AODL.Document.SpreadsheetDocuments;
using AODL.Document.Content.Tables;
using AODL.Document.Content.Text;
using AODL.Document.Content;
using AODL.Document.Styles;
using MideTec;

namespace ImportExport
{
    public class ODFImportExport
    {
        public static WebWeaverUserListTable GetUserListFromODFFile(string fileName)
        {
            SpreadsheetDocument document = new SpreadsheetDocument();
            WebWeaverUserListTable returnValue = new WebWeaverUserListTable();

            try
            {
                document.Load(fileName);
                // A file that loads without this flag set returns the empty table built above, not
                // null.
                if (document.IsLoadedFile)
                {
                    TableCollection tables = document.TableCollection;
                    Table root = tables[0];
                    RowCollection rows = root.Rows;
                    int index = 0;
                    returnValue = new WebWeaverUserListTable();
                    List<string> row = null;
                    for (int i = 0; i < rows.Count; i++)
                    {
                        Row r = rows[i];
                        CellCollection cells = r.Cells;
                        index = returnValue.CreateNewRow();
                        row = returnValue.rows[index];
                        foreach (Cell c in cells)
                        {
                            // Only the first text piece of the first content item is used, and
                            // that item is cast to Paragraph. Content of another kind, or a
                            // paragraph with no text, throws, and the whole import returns null.
                            // Empty cells become empty strings so later values keep their column
                            // positions.
                            if (c.Content.Count > 0)
                            {
                                Paragraph p = ((Paragraph)c.Content[0]);
                                row.Add(p.TextContent[0].Text);
                            }
                            else
                            {
                                row.Add(string.Empty);
                            }
                        }
                    }
                    document.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
                document.Dispose();
                returnValue = null;
            }

            return returnValue;
        }

        public static bool WriteUserListToODFFile(string fileName, List<List<string>> allExportingUserRows)
        {
            SpreadsheetDocument document = new SpreadsheetDocument();
            Table table;
            try
            {
                // The new document is saved to fileName and loaded back before any table work. Its
                // existing tables are then cleared so the output holds only the table added below.
                document.New();
                document.SaveTo(fileName);
                document.Load(fileName);

                TableCollection tables = document.TableCollection;
                tables.Clear();

                table = TableBuilder.CreateSpreadsheetTable(document, "Tabelle", "Style");
                RowCollection rows = new RowCollection();

                for (int rowIndex = 0; rowIndex < allExportingUserRows.Count; rowIndex++)
                {
                    List<string> row = allExportingUserRows[rowIndex];
                    Row newRow = new Row(table);
                    CellCollection cells = new CellCollection();

                    for (int columnIndex = 0; columnIndex < row.Count; columnIndex++)
                    {
                        string cell = row[columnIndex];

                        // Every value is stored as a string-typed cell holding one paragraph with
                        // the text, numbers included.
                        Cell c = table.CreateCell();
                        c.OfficeValueType = "string";
                        Paragraph p = ParagraphBuilder.CreateSpreadsheetParagraph(document);
                        SimpleText text = new SimpleText(document, cell);
                        p.TextContent.Add(text);
                        c.Content.Add(p);

                        // Row and column are each passed one above the list index, so list row 0,
                        // column 0 goes in at 1, 1.
                        table.InsertCellAt(rowIndex + 1, columnIndex + 1, c);
                        c = null;
                    }
                }

                document.TableCollection.Add(table);
                // This second save overwrites the file written by the first save with the filled
                // table.
                document.SaveTo(fileName);

                document.Dispose();
                document.Content = null;
                document.TableCollection = null;

                document = null;
                table = null;

                return true;
            }
            catch (Exception)
            {
                // The document is disposed and an error box naming the file is shown before
                // returning false.
                document.Dispose();
                MessageBox.Show(WebweaverResources.GetString("Filestorage.Excel2007ImportExport.Error.Text") + fileName, WebweaverResources.GetString("Filestorage.Excel2007ImportExport.Error.Titel"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
