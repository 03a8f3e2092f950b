// Stand-in for Excel's automation API (Microsoft.Office.Interop.Excel): an application that opens
// an HTML file's tables as a workbook of one sheet and saves it as a spreadsheet package (.xlsx
// content, whatever the file's extension), through DocumentFormat.OpenXml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new OpenWorkbooks();
        }

        public Workbooks Workbooks { get; }
        public bool DisplayAlerts { get; set; } = true;

        /// <summary>
        /// Does nothing here, whereas Excel's Quit ends the application.
        /// </summary>
        public void Quit()
        {
        }
    }

    internal class OpenWorkbooks : Workbooks
    {
        private readonly List<Workbook> m_books = new List<Workbook>();

        /// <summary>Reads the rows of the HTML file's tables, a cell per th or td.</summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            // Every argument but Filename is ignored here, and only tr rows with th or td cells
            // are read, whatever the file holds.
            string html = System.IO.File.ReadAllText(Filename);
            List<List<string>> rows = Regex.Matches(html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Cast<Match>()
                .Select(tr => Regex.Matches(tr.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Cast<Match>()
                    .Select(td => WebUtility.HtmlDecode(Regex.Replace(td.Groups[1].Value, "<[^>]*>", "")).Trim()).ToList())
                .ToList();
            Workbook book = new Workbook(rows);
            m_books.Add(book);
            return book;
        }

        public IEnumerator GetEnumerator() => m_books.GetEnumerator();
    }

    public class Workbook
    {
        private readonly List<List<string>> m_rows;

        internal Workbook(List<List<string>> rows)
        {
            m_rows = rows;
        }

        /// <summary>Writes the sheet's cells as text, over any file of that name.</summary>
        public void SaveAs(object Filename, object FileFormat, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null)
        {
            // FileFormat, AccessMode and ConflictResolution are ignored, and an .xlsx package is
            // always written, unlike Excel, which saves in the format asked for.
            using (SpreadsheetDocument document = SpreadsheetDocument.Create((string)Filename, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
                WorksheetPart sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                SheetData data = new SheetData(m_rows.Select(r => new Row(r.Select(v => new Cell
                {
                    DataType = CellValues.InlineString,
                    InlineString = new InlineString(new Text(v))
                }))));
                sheetPart.Worksheet = new Worksheet(data);
                workbookPart.Workbook.AppendChild(new DocumentFormat.OpenXml.Spreadsheet.Sheets(new Sheet
                {
                    Id = workbookPart.GetIdOfPart(sheetPart),
                    SheetId = 1,
                    Name = "Report"
                }));
            }
        }

        /// <summary>
        /// Does nothing and ignores SaveChanges, unlike Excel, which closes the workbook.
        /// </summary>
        public void Close(object SaveChanges)
        {
        }
    }
}
