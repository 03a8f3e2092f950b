/*
 * Turns a browse button's pick into a path in the text box and a report type. The constructor
 * builds the filter string once from the flags and hooks the button's Click; each click seeds the
 * save prompt from the box's current path, writes the chosen path back and maps its extension to
 * ReportFileType, with the default type for any extension not listed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Joins a "..." button to the read-only box that shows a report's output file. The button
    /// asks for the file through the host's save prompt, with a filter for each file type the
    /// report offers; the file's extension sets ReportFileType.
    /// </summary>
    public class CtrlSaveFile
    {
        public enum SaveFileTypeEnum
        {
            Html,
            Pdf,
            Text,
            Excel
        }

        private readonly TextBox m_txtPath;
        private readonly SaveFileTypeEnum m_defaultType;
        private readonly string m_sFilter;

        public CtrlSaveFile(Button btnBrowse, TextBox txtPath, SaveFileTypeEnum defaultType, bool bHtml, bool bPdf, bool bText, bool bExcel, bool bAll)
        {
            m_txtPath = txtPath;
            m_defaultType = defaultType;
            // Starts at the default, so a caller reading it before any browse, or after the path
            // was typed or preset, gets the default type and not one taken from the box's text.
            ReportFileType = defaultType;

            List<string> filters = new List<string>();
            if (bHtml) filters.Add(LocalizedStrings.FileDialog_Filter_Html);
            if (bPdf) filters.Add(LocalizedStrings.FileDialog_Filter_Pdf);
            if (bText) filters.Add(LocalizedStrings.FileDialog_Filter_Txt);
            if (bExcel) filters.Add(LocalizedStrings.FileDialog_Filter_Xls);
            if (bAll) filters.Add(LocalizedStrings.FileDialog_Filter_ALL);
            // Filters appear in the fixed order Html, Pdf, Text, Excel, All, whichever type is the
            // default; with every flag false the filter is an empty string.
            m_sFilter = string.Join("|", filters);

            btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
        }

        public SaveFileTypeEnum ReportFileType { get; private set; }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSaveFileOptions options = new PromptSaveFileOptions(LocalizedStrings.FileDialog_Title_Html);
            options.Filter = m_sFilter;
            if (m_txtPath.Text != "")
            {
                options.InitialDirectory = Path.GetDirectoryName(m_txtPath.Text);
                options.InitialFileName = Path.GetFileName(m_txtPath.Text);
            }

            PromptFileNameResult result = ed.GetFileNameForSave(options);
            // A cancelled prompt leaves both the box's text and ReportFileType as they were.
            if (result.Status != PromptStatus.OK)
            {
                return;
            }
            m_txtPath.Text = result.StringResult;
            // Lower-cased so case does not matter: "Report.XLSX" gives Excel, while "report.csv"
            // or a name with no extension resets the type to the default, even after an earlier
            // pick chose another.
            switch (Path.GetExtension(result.StringResult).ToLowerInvariant())
            {
                case ".html":
                case ".htm":
                    ReportFileType = SaveFileTypeEnum.Html;
                    break;
                case ".pdf":
                    ReportFileType = SaveFileTypeEnum.Pdf;
                    break;
                case ".txt":
                    ReportFileType = SaveFileTypeEnum.Text;
                    break;
                case ".xls":
                case ".xlsx":
                    ReportFileType = SaveFileTypeEnum.Excel;
                    break;
                default:
                    ReportFileType = m_defaultType;
                    break;
            }
        }
    }
}
