/*
 * Lists the survey projects when the dialog loads and selects the current one, or the first in
 * sorted order when none is open. Each selection opens that project's figure list and rebuilds the
 * optional XProperty rows of the report settings control m_rs. Create checks the node count,
 * copies the ticked filters into surveyFiguresFilter, applies them, and gathers one property
 * record per remaining figure. WriteReport then writes those records as an HTML table to m_rs's
 * temporary file and hands m_rs the same header and rows as tab-joined text. Done puts the open
 * project back to how it was at load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Survey;
using Autodesk.AECC.Interop.UiSurvey;
using Autodesk.Civil.Custom.Controls;
using Autodesk.Civil.Custom.Utilities;

namespace Autodesk.Civil.Custom
{
    /// <summary>
    /// Dialog that picks a survey project, narrows its figures by name, style, site, breakline, lot
    /// line, closed and node count, and writes one row of properties per figure through the report
    /// settings control.
    /// </summary>
    public partial class SurveyFigureReport : Form
    {
        /// <summary>
        /// Used only to show the selected project's path. It is read in Load before the first
        /// selection is made, so the path shown then includes its folder.
        /// </summary>
        private string WorkingFolder;
        private IAeccSurveyDocument m_svDoc = null;
        private AeccSurveyProject m_svProj = null;
        /// <summary>
        /// These two record what was open at load, so that btnDone_Click can restore it.
        /// </summary>
        private string m_sSvProjCur = string.Empty;
        private bool m_bIsSdbOpen = false;
        /// <summary>
        /// Replaced on each project selection, so Create always filters the figures of the project
        /// selected last.
        /// </summary>
        private SurveyFiguresList surveyFiguresList = null;
        private SurveyFiguresFilter surveyFiguresFilter = null;

        /// <summary>
        /// The XProperty rows and their names added to m_rs for the current project. They are kept
        /// so that the next selection can remove exactly these rows before adding the new project's
        /// ones.
        /// </summary>
        private List<DataGridViewRow> m_dgvrXPropColl = new List<DataGridViewRow>();
        private List<string> m_sXPropColNames = new List<string>();
        /// <summary>
        /// Both lists are rebuilt by each WriteReport and then handed to m_rs as the text form of
        /// the report.
        /// </summary>
        private List<string> m_header = new List<string>();
        private List<string> m_rows = new List<string>();

        public SurveyFigureReport()
        {
            InitializeComponent();

            // The row names are also the keys WriteReport compares against.
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_SurveyProject, LocalizedStrings.SurveyFigureReport_Html_SurveyProject, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_FigureName, LocalizedStrings.SurveyFigureReport_Html_FigureName, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_Site, LocalizedStrings.SurveyFigureReport_Html_Site, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_Style, LocalizedStrings.SurveyFigureReport_Html_Style, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_Layer, LocalizedStrings.SurveyFigureReport_Html_Layer, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_Breakline, LocalizedStrings.SurveyFigureReport_Html_Breakline, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_LotLine, LocalizedStrings.SurveyFigureReport_Html_LotLine, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_Closed, LocalizedStrings.SurveyFigureReport_Html_Closed, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.SurveyFigureReport_Html_Nodes, LocalizedStrings.SurveyFigureReport_Html_Nodes, true, true);
        }

        private void SurveyFigureReport_Load(object sender, EventArgs e)
        {
            m_svDoc = C3DCOM.AeccSurveyDoc;
            // Must exist before the combo selection below, whose handler builds the figure list.
            surveyFiguresFilter = new SurveyFiguresFilter();

            // The combo box is Sorted, so names appear alphabetically rather than in the
            // collection's order.
            foreach (AeccSurveyProject sp in m_svDoc.Projects)
            {
                cmbSurveyDatabase.Items.Add(sp.Name);
            }

            WorkingFolder = m_svDoc.Projects.GetWorkingFolder();
            if (m_svDoc.CurrentProject != null)
            {
                m_sSvProjCur = m_svDoc.CurrentProject.Name;
                // Setting the selection raises cmbSurveyDatabase_SelectedIndexChanged, which
                // builds the figure list and the XProperty rows for this project.
                cmbSurveyDatabase.SelectedItem = m_svDoc.CurrentProject.Name;
                m_bIsSdbOpen = true;
            }
            else
            {
                // No project was open at load, so Done will close whichever project this dialog
                // opened.
                cmbSurveyDatabase.SelectedIndex = 0;
                m_bIsSdbOpen = false;
            }

            // Include is index 0, which SetFilters reads as true for each of the three flags.
            cmbBreakline.SelectedItem = LocalizedStrings.ReportFormat_Include;
            cmbLotLine.SelectedItem = LocalizedStrings.ReportFormat_Include;
            cmbClosed.SelectedItem = LocalizedStrings.ReportFormat_Include;
        }

        private void cmbSurveyDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The project is looked up by the name shown in the combo box.
            m_svProj = m_svDoc.Projects.FindItem(cmbSurveyDatabase.SelectedItem);
            txtSurveyDatabase.Text = WorkingFolder + "\\" + cmbSurveyDatabase.SelectedItem.ToString();

            // Opens the project and reads its figures.
            surveyFiguresList = new SurveyFiguresList(m_svProj);

            // Every XProperty a figure of the project has becomes an optional column, LandXML
            // ones first; the rows of the previous project are removed.
            ReportSettings.RemovePropertyRows(ref m_rs, ref m_dgvrXPropColl, ref m_sXPropColNames);
            // Names are gathered per type, and each name is added only once within its type.
            List<string> sLandXml = new List<string>();
            List<string> sUserDefined = new List<string>();
            foreach (AeccSurveyFigure figure in surveyFiguresList.FigureList)
            {
                foreach (SurveyFigureXPropertyInfo xprop in GetXProperties(figure))
                {
                    List<string> names = xprop.Type == SvXPropType.LandXml ? sLandXml : sUserDefined;
                    if (!names.Contains(xprop.XmlName))
                        names.Add(xprop.XmlName);
                }
            }
            // Union keeps the LandXML names first and drops a name already seen. For example,
            // LandXML [A, B] and user-defined [B, C] give the columns [A, B, C].
            m_sXPropColNames.AddRange(sLandXml.Union(sUserDefined));
            // The new rows are added unticked, so XProperty columns appear in the report only when
            // the user ticks them.
            m_dgvrXPropColl = ReportSettings.AddPropertyRows(ref m_rs, m_sXPropColNames, false, false, false);
        }

        private List<SurveyFigureXPropertyInfo> GetXProperties(AeccSurveyFigure figure)
        {
            List<SurveyFigureXPropertyInfo> xprops = new List<SurveyFigureXPropertyInfo>();
            IAeccSurveyLandXMLXProperties svLxml = figure.LandXMLXPropertiesRoot.GetItems();
            IAeccSurveyUserDefinedXProperties svUdp = figure.UserDefinedXProperties;
            // One index runs over both collections, LandXML first. With 2 LandXML and 3
            // user-defined properties, i goes from 0 to 4, and i = 3 reads user-defined item 1.
            for (int i = 0; i < svLxml.Count + svUdp.Count; i++)
            {
                IAeccSurveyXProperty svXProp = i < svLxml.Count ? svLxml.Item(i) : svUdp.Item(i - svLxml.Count);
                SurveyFigureXPropertyInfo xprop = new SurveyFigureXPropertyInfo();
                xprop.XmlName = svXProp.Name;
                xprop.DisplayName = svXProp.Name;
                // The type is taken from the same index test, so the first svLxml.Count entries
                // are always LandXML.
                xprop.Type = i < svLxml.Count ? SvXPropType.LandXml : SvXPropType.UserDefined;
                // A property with no value gives an empty cell.
                xprop.Value = Convert.ToString(svXProp.Value);
                xprops.Add(xprop);
            }
            return xprops;
        }

        /// <summary>
        /// Puts the ticked filters into the figure filter. Index 0 of the three combo boxes is
        /// Include, 1 Exclude.
        /// </summary>
        private void SetFilters()
        {
            surveyFiguresFilter.FilterByName = chkFilterNames.Checked;
            surveyFiguresFilter.FilterNames = txtFigureNames.Text;
            surveyFiguresFilter.FilterByStyle = chkFilterStyle.Checked;
            surveyFiguresFilter.FilterStyles = txtFigureStyles.Text;
            surveyFiguresFilter.FilterBySite = chkFilterSite.Checked;
            surveyFiguresFilter.FilterSites = txtFigureSites.Text;
            surveyFiguresFilter.FilterByBreakline = chkFilterBreakline.Checked;
            surveyFiguresFilter.IsBreakline = cmbBreakline.SelectedIndex == 0;
            surveyFiguresFilter.FilterByLotline = chkFilterLotLine.Checked;
            surveyFiguresFilter.IsLotline = cmbLotLine.SelectedIndex == 0;
            surveyFiguresFilter.FilterByClosed = chkFilterClosed.Checked;
            surveyFiguresFilter.IsClosed = cmbClosed.SelectedIndex == 0;
        }

        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            // With the Nodes filter on, only figures with exactly that many nodes are reported.
            int iNodes = 0;
            // Text such as "abc", "0" or "-3" is rejected. When the filter is off, the parse is
            // skipped and iNodes stays 0, so the check below lets every figure through.
            if (chkFilterNodes.Checked && (!int.TryParse(txtNodes.Text, out iNodes) || iNodes <= 0))
            {
                MessageBox.Show(LocalizedStrings.SurveyFigureReport_Msg_EnterInteger, LocalizedStrings.Str_SurveyFiguresReport);
                return;
            }

            SetFilters();
            // The node count is not part of the filter object; it is applied in the loop below on
            // FigureListFiltered.
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);

            List<SurveyFigurePropertyInfo> figures = new List<SurveyFigurePropertyInfo>();
            foreach (AeccSurveyFigure figure in surveyFiguresFilter.FigureListFiltered)
            {
                if (iNodes > 0 && figure.FigureNodes.Count != iNodes)
                    continue;
                SurveyFigurePropertyInfo info = new SurveyFigurePropertyInfo();
                info.Name = figure.Name;
                info.Site = figure.Site;
                info.Style = figure.Style;
                info.Layer = figure.Layer;
                info.NodeCount = figure.FigureNodes.Count;
                info.IsBreakline = figure.IsBreakline;
                info.IsLotLine = figure.IsLotLine;
                info.IsClosed = figure.IsClosed;
                // XProperties are read again per figure here, so the cells show the values current
                // at Create time.
                info.SvXProps = GetXProperties(figure);
                figures.Add(info);
            }

            WriteReport(figures);
        }

        private void WriteReport(List<SurveyFigurePropertyInfo> figures)
        {
            // Fresh lists stop a second Create from appending to the previous report's text.
            m_header = new List<string>();
            m_rows = new List<string>();

            // The HTML goes to m_rs's temporary file, which GenerateReport is given after the
            // table is finished.
            HTMLReportWriter w = new HTMLReportWriter(m_rs.TempHTMLFile);
            w.HtmlBegin();
            w.RenderHeader(LocalizedStrings.SurveyFigureReport_Html_Title);
            m_header.Add(LocalizedStrings.SurveyFigureReport_Html_Title);
            w.BodyBegin();
            w.RenderH(LocalizedStrings.SurveyFigureReport_Html_Title, 1, "center");
            // m_header is passed by reference, so whatever the writer puts in it becomes part of
            // the header handed to m_rs.
            w.RenderUserSetting(ref m_header);
            w.RenderDateInfo();
            w.RenderBr();

            // The keys are the property row names matched in the loop below; the values are the
            // column titles.
            Dictionary<string, string> sDictReportSettings = m_rs.GetReportSettings();

            // Titles from the dictionary's values and cells from its keys, in the same order; each
            // row is also kept tab-joined for the text and spreadsheet files.
            w.TableBegin("1", "100%");
            w.TrBegin();
            foreach (string sTitle in sDictReportSettings.Values)
            {
                w.RenderTd(sTitle, true, "center", null, null, null, null);
            }
            w.TrEnd();
            // The header line and each row line follow the same key order, so tab-separated
            // columns line up.
            m_header.Add(string.Join("\t", sDictReportSettings.Values));

            foreach (SurveyFigurePropertyInfo info in figures)
            {
                List<string> cells = new List<string>();
                foreach (string key in sDictReportSettings.Keys)
                {
                    // The project name is the same in every row, since the report covers the one
                    // selected project.
                    if (key == LocalizedStrings.SurveyFigureReport_Html_SurveyProject)
                        cells.Add(cmbSurveyDatabase.SelectedItem.ToString());
                    else if (key == LocalizedStrings.SurveyFigureReport_Html_FigureName)
                        cells.Add(info.Name);
                    else if (key == LocalizedStrings.SurveyFigureReport_Html_Site)
                        cells.Add(info.Site);
                    else if (key == LocalizedStrings.SurveyFigureReport_Html_Style)
                        cells.Add(info.Style);
                    else if (key == LocalizedStrings.SurveyFigureReport_Html_Layer)
                        cells.Add(info.Layer);
                    else if (key == LocalizedStrings.SurveyFigureReport_Html_Breakline)
                        cells.Add(info.IsBreakline ? LocalizedStrings.ReportFormat_Yes : LocalizedStrings.ReportFormat_No);
                    else if (key == LocalizedStrings.SurveyFigureReport_Html_LotLine)
                        cells.Add(info.IsLotLine ? LocalizedStrings.ReportFormat_Yes : LocalizedStrings.ReportFormat_No);
                    else if (key == LocalizedStrings.SurveyFigureReport_Html_Closed)
                        cells.Add(info.IsClosed ? LocalizedStrings.ReportFormat_Yes : LocalizedStrings.ReportFormat_No);
                    else if (key == LocalizedStrings.SurveyFigureReport_Html_Nodes)
                        cells.Add(info.NodeCount.ToString());
                    else
                    {
                        // An XProperty column is keyed by its name with "_" for spaces; a figure
                        // without the property gets an empty cell.
                        SurveyFigureXPropertyInfo xprop = info.SvXProps.Find(x => x.XmlName.Replace(" ", "_") == key);
                        cells.Add(xprop == null ? string.Empty : xprop.Value);
                    }
                }

                w.TrBegin();
                foreach (string cell in cells)
                {
                    w.RenderTd(cell, false, "right", null, null, null, null);
                }
                w.TrEnd();
                // The cells joined by tabs give the text form of this row, matching the header
                // line.
                m_rows.Add(string.Join("\t", cells));
            }
            w.TableEnd();
            w.RenderBr();
            w.BodyEnd();
            w.HtmlEnd();

            // The text header and rows are handed over before GenerateReport runs, so it works
            // with this report's lines.
            m_rs.Header = m_header;
            m_rs.Rows = m_rows;
            m_rs.GenerateReport();
        }

        /// <summary>
        /// Puts the survey database state back as it was at load: closes the project used here if
        /// none was open, or reopens the one that was.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            // m_svProj is null only if no project was ever selected, and then nothing is closed.
            if (m_svProj != null)
            {
                if (!m_bIsSdbOpen)
                {
                    m_svProj.Close();
                }
                else if (m_svProj.Name != m_sSvProjCur)
                {
                    m_svProj.Close();
                    m_svDoc.Projects.FindItem(m_sSvProjCur).Open();
                }
            }
            this.Close();
        }
    }
}
