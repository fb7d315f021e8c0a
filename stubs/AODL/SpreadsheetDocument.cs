// Stand-in for the AODL OpenDocument library, which no package registry serves.
// Only what ImportExport.ODFImportExport calls: load the tables of an .ods file as rows of
// cells holding text paragraphs, and write such tables to a new .ods file (mimetype, manifest,
// content.xml). Styles, formulas and formatting are not kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using AODL.Document.Content.Tables;
using AODL.Document.Content.Text;

namespace AODL.Document.SpreadsheetDocuments
{
	public class SpreadsheetDocument : IDisposable
	{
		const string OfficeNs = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
		const string TableNs = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
		const string TextNs = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";

		public TableCollection TableCollection { get; set; }
		public AODL.Document.Content.ContentCollection Content { get; set; }
		public bool IsLoadedFile { get; private set; }

		public SpreadsheetDocument()
		{
			TableCollection = new TableCollection();
			Content = new AODL.Document.Content.ContentCollection();
		}

		/// <summary>a new document with one empty table</summary>
		public void New()
		{
			TableCollection.Clear();
			TableCollection.Add(TableBuilder.CreateSpreadsheetTable(this, "Table1", string.Empty));
		}

		public void Load(string file)
		{
			XmlDocument content = new XmlDocument();
			using (ZipArchive zip = ZipFile.OpenRead(file))
			{
				ZipArchiveEntry entry = zip.GetEntry("content.xml");
				if (entry == null)
				{
					throw new InvalidDataException("No content.xml in " + file);
				}
				using (Stream stream = entry.Open())
				{
					content.Load(stream);
				}
			}
			XmlNamespaceManager ns = new XmlNamespaceManager(content.NameTable);
			ns.AddNamespace("table", TableNs);
			ns.AddNamespace("text", TextNs);

			TableCollection.Clear();
			foreach (XmlElement tableElement in content.SelectNodes("//table:table", ns))
			{
				Table table = TableBuilder.CreateSpreadsheetTable(this, tableElement.GetAttribute("name", TableNs), string.Empty);
				foreach (XmlElement rowElement in tableElement.SelectNodes(".//table:table-row", ns))
				{
					Row row = new Row(table);
					foreach (XmlElement cellElement in rowElement.SelectNodes("table:table-cell|table:covered-table-cell", ns))
					{
						XmlNodeList paragraphs = cellElement.SelectNodes("text:p", ns);
						for (int i = Repeats(cellElement, "number-columns-repeated", paragraphs.Count); i > 0; i--)
						{
							Cell cell = table.CreateCell();
							cell.OfficeValueType = cellElement.GetAttribute("value-type", OfficeNs);
							foreach (XmlElement paragraphElement in paragraphs)
							{
								Paragraph paragraph = ParagraphBuilder.CreateSpreadsheetParagraph(this);
								paragraph.TextContent.Add(new SimpleText(this, paragraphElement.InnerText));
								cell.Content.Add(paragraph);
							}
							row.Cells.Add(cell);
						}
					}
					bool empty = rowElement.SelectSingleNode(".//text:p", ns) == null;
					for (int i = Repeats(rowElement, "number-rows-repeated", empty ? 0 : 1); i > 0; i--)
					{
						table.Rows.Add(i == 1 ? row : Copy(row, table));
					}
				}
				TableCollection.Add(table);
			}
			IsLoadedFile = true;
		}

		// empty runs (the rest of a sheet is often one cell or row repeated a million times) count once
		static int Repeats(XmlElement element, string attribute, int contentCount)
		{
			int repeats;
			if (contentCount == 0 || !int.TryParse(element.GetAttribute(attribute, TableNs), out repeats) || repeats < 1)
			{
				return 1;
			}
			return repeats;
		}

		static Row Copy(Row row, Table table)
		{
			Row copy = new Row(table);
			copy.Cells.AddRange(row.Cells);
			return copy;
		}

		public void SaveTo(string file)
		{
			if (File.Exists(file))
			{
				File.Delete(file);
			}
			using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
			{
				// the mimetype comes first and uncompressed
				WriteEntry(zip, "mimetype", CompressionLevel.NoCompression, "application/vnd.oasis.opendocument.spreadsheet");
				WriteEntry(zip, "META-INF/manifest.xml", CompressionLevel.Optimal,
					"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<manifest:manifest xmlns:manifest=\"urn:oasis:names:tc:opendocument:xmlns:manifest:1.0\" manifest:version=\"1.2\">"
					+ "<manifest:file-entry manifest:full-path=\"/\" manifest:media-type=\"application/vnd.oasis.opendocument.spreadsheet\"/>"
					+ "<manifest:file-entry manifest:full-path=\"content.xml\" manifest:media-type=\"text/xml\"/></manifest:manifest>");
				ZipArchiveEntry entry = zip.CreateEntry("content.xml", CompressionLevel.Optimal);
				using (XmlWriter writer = XmlWriter.Create(entry.Open(), new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
				{
					writer.WriteStartElement("office", "document-content", OfficeNs);
					writer.WriteAttributeString("xmlns", "table", null, TableNs);
					writer.WriteAttributeString("xmlns", "text", null, TextNs);
					writer.WriteAttributeString("version", OfficeNs, "1.2");
					writer.WriteStartElement("body", OfficeNs);
					writer.WriteStartElement("spreadsheet", OfficeNs);
					foreach (Table table in TableCollection)
					{
						writer.WriteStartElement("table", TableNs);
						writer.WriteAttributeString("name", TableNs, table.Name);
						if (table.Rows.Count == 0)
						{
							writer.WriteStartElement("table-row", TableNs);
							writer.WriteElementString("table-cell", TableNs, string.Empty);
							writer.WriteEndElement();
						}
						foreach (Row row in table.Rows)
						{
							writer.WriteStartElement("table-row", TableNs);
							foreach (Cell cell in row.Cells)
							{
								writer.WriteStartElement("table-cell", TableNs);
								if (!string.IsNullOrEmpty(cell.OfficeValueType) && cell.Content.Count > 0)
								{
									writer.WriteAttributeString("value-type", OfficeNs, cell.OfficeValueType);
								}
								foreach (object part in cell.Content)
								{
									Paragraph paragraph = part as Paragraph;
									if (paragraph != null)
									{
										StringBuilder text = new StringBuilder();
										foreach (SimpleText simpleText in paragraph.TextContent)
										{
											text.Append(simpleText.Text);
										}
										writer.WriteElementString("p", TextNs, text.ToString());
									}
								}
								writer.WriteEndElement();
							}
							writer.WriteEndElement();
						}
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
			}
		}

		static void WriteEntry(ZipArchive zip, string name, CompressionLevel level, string text)
		{
			using (Stream stream = zip.CreateEntry(name, level).Open())
			{
				byte[] bytes = new UTF8Encoding(false).GetBytes(text);
				stream.Write(bytes, 0, bytes.Length);
			}
		}

		public void Dispose()
		{
		}
	}
}

namespace AODL.Document.Content
{
	/// <summary>contents of a cell (paragraphs)</summary>
	public class ContentCollection : List<object>
	{
	}
}

namespace AODL.Document.Content.Text
{
	public class SimpleText
	{
		/// <summary>
		/// The document argument is ignored and only the text is kept, unlike AODL's SimpleText,
		/// which records the document it belongs to.
		/// </summary>
		public SimpleText(AODL.Document.SpreadsheetDocuments.SpreadsheetDocument document, string text)
		{
			Text = text;
		}

		public string Text { get; set; }
	}

	public class Paragraph
	{
		public List<SimpleText> TextContent = new List<SimpleText>();
	}

	public static class ParagraphBuilder
	{
		public static Paragraph CreateSpreadsheetParagraph(AODL.Document.SpreadsheetDocuments.SpreadsheetDocument document)
		{
			return new Paragraph();
		}
	}
}

namespace AODL.Document.Content.Tables
{
	public class Cell
	{
		public AODL.Document.Content.ContentCollection Content = new AODL.Document.Content.ContentCollection();
		public string OfficeValueType { get; set; }
	}

	public class CellCollection : List<Cell>
	{
	}

	public class Row
	{
		/// <summary>
		/// The table argument is ignored, so the row keeps no link to its table, unlike AODL's Row,
		/// which stores the table it was made for.
		/// </summary>
		public Row(Table table)
		{
		}

		public CellCollection Cells = new CellCollection();
	}

	public class RowCollection : List<Row>
	{
	}

	public class TableCollection : List<Table>
	{
	}

	public class Table
	{
		public string Name;
		public RowCollection Rows = new RowCollection();

		public Cell CreateCell()
		{
			return new Cell();
		}

		/// <summary>puts the cell at row and column, both counted from 1; missing rows and cells are added empty</summary>
		public void InsertCellAt(int rowIndex, int columnIndex, Cell cell)
		{
			while (Rows.Count < rowIndex)
			{
				Rows.Add(new Row(this));
			}
			CellCollection cells = Rows[rowIndex - 1].Cells;
			while (cells.Count < columnIndex)
			{
				cells.Add(CreateCell());
			}
			cells[columnIndex - 1] = cell;
		}
	}

	public static class TableBuilder
	{
		/// <summary>
		/// The document and styleName arguments are ignored, so no table style is created, unlike
		/// AODL, which builds a table with a style of that name attached to the document.
		/// </summary>
		public static Table CreateSpreadsheetTable(AODL.Document.SpreadsheetDocuments.SpreadsheetDocument document, string tableName, string styleName)
		{
			Table table = new Table();
			table.Name = tableName;
			return table;
		}
	}
}

namespace AODL.Document.Styles
{
	// ImportExport names this namespace but calls nothing in it; a namespace needs a type to exist in the assembly
	internal class StyleNamespace
	{
	}
}
