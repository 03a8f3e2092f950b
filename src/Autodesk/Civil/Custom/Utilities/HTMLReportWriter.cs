using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Writes a report's HTML file piece by piece. Text is encoded, so it shows as written;
    /// HtmlEnd writes the end of the document and closes the file.
    /// </summary>
    public class HTMLReportWriter
    {
        private readonly StreamWriter m_writer;

        public HTMLReportWriter(string path)
        {
            m_writer = new StreamWriter(path, false, System.Text.Encoding.UTF8);
        }

        public void HtmlBegin()
        {
            m_writer.WriteLine("<!DOCTYPE html>");
            m_writer.WriteLine("<html>");
        }

        public void HtmlEnd()
        {
            m_writer.WriteLine("</html>");
            m_writer.Close();
        }

        public void RenderHeader(string title)
        {
            m_writer.WriteLine("<head><meta charset=\"utf-8\" /><title>" + Encode(title) + "</title></head>");
        }

        public void BodyBegin()
        {
            m_writer.WriteLine("<body>");
        }

        public void BodyEnd()
        {
            m_writer.WriteLine("</body>");
        }

        public void RenderH(string text, int level, string align)
        {
            m_writer.WriteLine("<h" + level + " align=\"" + align + "\">" + Encode(text) + "</h" + level + ">");
        }

        /// <summary>
        /// The client and preparer block, from the user's report settings.
        /// </summary>
        public void RenderUserSetting()
        {
            List<string> lines = new List<string>();
            RenderUserSetting(ref lines);
        }

        /// <summary>
        /// The client and preparer block; its lines are also added to the list, for the report's
        /// text header.
        /// </summary>
        public void RenderUserSetting(ref List<string> lines)
        {
            ReportUserSetting settings = new ReportUserSetting();
            string client = string.Join(", ", NonEmpty(
                settings.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.CONTACT),
                settings.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.COMPANY)));
            string preparer = string.Join(", ", NonEmpty(
                settings.GetSettingValue(LocalizedStrings.OWNER, LocalizedStrings.PREPARER),
                settings.GetSettingValue(LocalizedStrings.OWNER, LocalizedStrings.COMPANY)));
            RenderLine(LocalizedStrings.ReportWriter_Client + " " + client, false);
            RenderLine(LocalizedStrings.ReportWriter_PreparedBy + " " + preparer, false);
            lines.Add(LocalizedStrings.ReportWriter_Client + " " + client);
            lines.Add(LocalizedStrings.ReportWriter_PreparedBy + " " + preparer);
        }

        public void RenderDateInfo()
        {
            RenderLine(string.Format(LocalizedStrings.Common_Html_Date, DateTime.Now.ToString()), false);
        }

        public void RenderBr()
        {
            m_writer.WriteLine("<br />");
        }

        public void RenderHr()
        {
            m_writer.WriteLine("<hr />");
        }

        /// <summary>
        /// One line of text, its spaces kept; bold when asked.
        /// </summary>
        public void RenderLine(string text, bool bBold)
        {
            string sText = bBold ? "<b>" + Encode(text) + "</b>" : Encode(text);
            m_writer.WriteLine("<div style=\"white-space:pre\">" + sText + "</div>");
        }

        public void TableBegin(string border, string width)
        {
            m_writer.WriteLine("<table border=\"" + border + "\" width=\"" + width + "\" cellspacing=\"0\">");
        }

        public void TableEnd()
        {
            m_writer.WriteLine("</table>");
        }

        public void TrBegin()
        {
            m_writer.WriteLine("<tr>");
        }

        public void TrEnd()
        {
            m_writer.WriteLine("</tr>");
        }

        /// <summary>
        /// A cell; a header cell (th) when bHeader is set. The optional attributes are left out
        /// when null.
        /// </summary>
        public void RenderTd(string text, bool bHeader, string align, string width = null, string colspan = null, string rowspan = null, string bgcolor = null)
        {
            string tag = bHeader ? "th" : "td";
            string attributes = " align=\"" + align + "\"" + Attribute("width", width) + Attribute("colspan", colspan)
                + Attribute("rowspan", rowspan) + Attribute("bgcolor", bgcolor);
            m_writer.WriteLine("<" + tag + attributes + ">" + Encode(text) + "</" + tag + ">");
        }

        private static string Attribute(string name, string value)
        {
            return value == null ? "" : " " + name + "=\"" + value + "\"";
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }

        private static IEnumerable<string> NonEmpty(params string[] values)
        {
            return Array.FindAll(values, v => v.Length > 0);
        }
    }
}
