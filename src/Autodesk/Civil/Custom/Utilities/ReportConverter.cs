using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Graphics.Operations.TextState;
using UglyToad.PdfPig.Writer;
using Excel = Microsoft.Office.Interop.Excel;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Turns a report's HTML file into the file type the user chose: the HTML itself, text, an
    /// Excel workbook or a PDF. Header and Rows are the report's text lines (tab-separated
    /// values) where the dialog keeps them; without them the text is taken from the HTML.
    /// </summary>
    public class ReportConverter
    {
        public List<string> Header { get; set; }
        public List<string> Rows { get; set; }

        public void CreateReportFileFromHTML(string sHtmlFile, string sOutputFile, CtrlSaveFile.SaveFileTypeEnum type)
        {
            switch (type)
            {
                case CtrlSaveFile.SaveFileTypeEnum.Html:
                    File.Copy(sHtmlFile, sOutputFile, true);
                    break;
                case CtrlSaveFile.SaveFileTypeEnum.Text:
                    File.WriteAllLines(sOutputFile, GetTextLines(sHtmlFile));
                    break;
                case CtrlSaveFile.SaveFileTypeEnum.Excel:
                    CreateExcelFile(sHtmlFile, sOutputFile);
                    break;
                case CtrlSaveFile.SaveFileTypeEnum.Pdf:
                    CreatePdfFile(GetTextLines(sHtmlFile), sOutputFile);
                    break;
            }
        }

        /// <summary>
        /// Excel opens the HTML and saves it as a workbook, over any file of that name.
        /// </summary>
        private static void CreateExcelFile(string sHtmlFile, string sOutputFile)
        {
            Excel.Application oExcel = new Excel.Application();
            try
            {
                oExcel.DisplayAlerts = false;
                Excel.Workbook oBook = oExcel.Workbooks.Open(sHtmlFile);
                oBook.SaveAs(sOutputFile, Excel.XlFileFormat.xlWorkbookNormal, AccessMode: Excel.XlSaveAsAccessMode.xlNoChange,
                    ConflictResolution: Excel.XlSaveConflictResolution.xlLocalSessionChanges);
                oBook.Close(false);
            }
            finally
            {
                oExcel.Quit();
            }
        }

        /// <summary>
        /// The lines on A4 pages in Courier, so the tab-separated columns stay in line.
        /// </summary>
        private static void CreatePdfFile(List<string> lines, string sOutputFile)
        {
            const double fontSize = 8, lineHeight = 10, margin = 40;
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Courier);
            PdfDocumentBuilder.AddedFont symbol = builder.AddStandard14Font(Standard14Font.Symbol);
            PdfPageBuilder page = null;
            double y = 0;
            foreach (string line in lines)
            {
                if (page == null || y < margin)
                {
                    page = builder.AddPage(PageSize.A4);
                    y = page.PageSize.Height - margin;
                }
                // Courier is written in the standard encoding, which has no degree sign: Symbol's
                // stands in its place, stretched to the width of a Courier letter (0.6 of the size
                // against 0.4), so the columns stay in line and the text reads on without a gap.
                string[] parts = line.Replace("\t", "  ").Split('°');
                int column = 0;
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0)
                    {
                        page.CurrentStream.Operations.Add(new SetHorizontalScaling(150));
                        page.AddText("°", fontSize, new PdfPoint(margin + column++ * 0.6 * fontSize, y), symbol);
                        page.CurrentStream.Operations.Add(new SetHorizontalScaling(100));
                    }
                    page.AddText(parts[i], fontSize, new PdfPoint(margin + column * 0.6 * fontSize, y), font);
                    column += parts[i].Length;
                }
                y -= lineHeight;
            }
            if (page == null)
            {
                builder.AddPage(PageSize.A4);
            }
            File.WriteAllBytes(sOutputFile, builder.Build());
        }

        private List<string> GetTextLines(string sHtmlFile)
        {
            List<string> lines = new List<string>();
            if (Header != null) lines.AddRange(Header);
            if (Rows != null) lines.AddRange(Rows);
            return lines.Count > 0 ? lines : GetHtmlText(File.ReadAllText(sHtmlFile));
        }

        /// <summary>
        /// The text of the HTML body: a line per heading, line and table row, the cells of a row
        /// separated by tabs.
        /// </summary>
        private static List<string> GetHtmlText(string sHtml)
        {
            string text = Regex.Replace(sHtml, "<head.*?</head>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\r?\n", "");
            text = Regex.Replace(text, @"</t[hd]>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</tr>|</h\d>|</div>|</p>|<br\s*/?>|<hr\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            return text.Split('\n').Select(l => l.TrimEnd('\t')).Where(l => l.Trim().Length > 0).ToList();
        }
    }
}
