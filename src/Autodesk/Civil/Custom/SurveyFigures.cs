/*
 * Lets the user pick a survey project, gather its survey figures from the project, from the
 * drawing or by picking, narrow them with filters, and write an HTML report that lists each
 * figure's nodes. SurveyFiguresList holds the current figure set and SurveyFiguresFilter holds the
 * filter state. Most control handlers change one filter setting and then call ApplyFilters on the
 * full FigureList, and the report later reads FigureListFiltered. Choosing a project in the combo
 * box replaces the figure list and resets the site, style and name filters. WriteReport builds the
 * HTML while collecting tab-separated text rows, and Done closes the project chosen here when it
 * differs from the one open at load, reopening that one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Civil.Land;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.Custom.Utilities;
using Autodesk.Civil.Custom.Controls;

namespace Autodesk.Civil.Custom
{
    public class SurveyFigures : Form
    {
        /// <summary>
        /// Folder of the survey projects, read in Load after the first project selection has
        /// already run, so the path text is written again once this is known.
        /// </summary>
        private string WorkingFolder;
        private Autodesk.AECC.Interop.UiSurvey.IAeccSurveyDocument m_svDoc = null;
        /// <summary>
        /// Project picked in the combo box; the report looks up point names and descriptions in it,
        /// and Done may close it.
        /// </summary>
        private Autodesk.AECC.Interop.Survey.AeccSurveyProject m_svProj = null;
        /// <summary>
        /// Name of the project that was current when the form loaded, or empty when none was; Done
        /// reopens it if another project was chosen.
        /// </summary>
        private string m_sSvProjCur;
        /// <summary>
        /// Figure set for the chosen project, rebuilt on each project change; every filter handler
        /// passes its FigureList to ApplyFilters.
        /// </summary>
        private SurveyFiguresList surveyFiguresList = null;
        /// <summary>
        /// Created in Load before any project is selected, because selecting a project already
        /// calls into it.
        /// </summary>
        private SurveyFiguresFilter surveyFiguresFilter = null;

        /// <summary>
        /// Scratch lists of distinct trimmed sites, styles and names offered by the picker dialogs;
        /// each is rebuilt whenever its button is pressed.
        /// </summary>
        private List<string> surveyFigureSitesList = null;
        private List<string> surveyFigureStylesList = null;
        private List<string> surveyFigureNamesList = null;

        /// <summary>
        /// Plain-text header lines for ReportSettings; WriteReport replaces this list on each run,
        /// so a reference taken from Header earlier no longer sees later reports.
        /// </summary>
        private List<string> m_header = null;

        [DefaultValue(null)]
        public List<string> Header
        {
            get { return m_header; }
            set { m_header = value; }
        }

        /// <summary>
        /// Tab-separated text rows for ReportSettings, one per figure name line, header line and
        /// node line; WriteReport replaces it on each run.
        /// </summary>
        private List<string> m_rows = null;

        [DefaultValue(null)]
        public List<string> Rows
        {
            get { return m_rows; }
            set { m_rows = value; }
        }

        /// <summary>
        /// True when a survey project was already current at load; Done uses it to decide whether
        /// to close the project opened here or restore the earlier one.
        /// </summary>
        private bool m_bIsSdbOpen = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Button btnCreateReport;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox txtSurveyDatabase;
        private System.Windows.Forms.ComboBox cmbSurveyDatabase;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbFiguresinDbase;
        private System.Windows.Forms.Button btnSelectFromDrawing;
        private System.Windows.Forms.RadioButton rbSelectFiguresInDwg;
        private System.Windows.Forms.RadioButton rbFiguresInDwg;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox cmbClosed;
        private System.Windows.Forms.ComboBox cmbLotLine;
        private System.Windows.Forms.ComboBox cmbBreakline;
        private System.Windows.Forms.CheckBox chkFilterClosed;
        private System.Windows.Forms.CheckBox chkFilterSite;
        private System.Windows.Forms.CheckBox chkFilterStyle;
        private System.Windows.Forms.CheckBox chkFilterLotLine;
        private System.Windows.Forms.CheckBox chkFilterBreakline;
        private System.Windows.Forms.TextBox txtFigureNames;
        private System.Windows.Forms.CheckBox chkFilterNames;
        private System.Windows.Forms.CheckBox chkFilterArea;
        private System.Windows.Forms.Button btnSelectObjectToDefineArea;
        private System.Windows.Forms.GroupBox gbDescription;
        private System.Windows.Forms.Label txtDescription;
        private System.Windows.Forms.TextBox txtMessage;
        private Autodesk.Civil.Custom.Controls.ReportSettings reportSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnFigureNames;
        private System.Windows.Forms.Button btnSites;
        private System.Windows.Forms.Button btnFigureStyles;
        private System.Windows.Forms.TextBox txtFigureStyles;
        private System.Windows.Forms.TextBox txtFigureSites;

        public SurveyFigures()
        {
            // The lists are created before InitializeComponent so they exist before any event
            // handler can touch them.
            m_sSvProjCur = string.Empty;

            surveyFigureSitesList = new List<string>();
            surveyFigureStylesList = new List<string>();
            surveyFigureNamesList = new List<string>();

            m_header = new List<string>();
            m_rows = new List<string>();

            InitializeComponent();

            // Turns the pick icon resource into a 16 by 16 bitmap for the select-from-drawing
            // button.
            btnSelectFromDrawing.Image = new System.Drawing.Icon(LocalizedStrings.generic_pick_object, 16, 16).ToBitmap();

            // Each row is registered with the same localized string as key and as text;
            // AppendReport compares the keys from GetReportSettings against these strings to
            // choose which node value goes in each column.
            reportSettings.AddPropertyRow(
             LocalizedStrings.SurveyFigureReport_NodeNumber,
             LocalizedStrings.SurveyFigureReport_NodeNumber,
             true,
             true);

            reportSettings.AddPropertyRow(
             LocalizedStrings.SurveyFigureReport_PointNumber,
             LocalizedStrings.SurveyFigureReport_PointNumber,
             true,
             true);
            reportSettings.AddPropertyRow(
             LocalizedStrings.SurveyFigureReport_PointName,
             LocalizedStrings.SurveyFigureReport_PointName,
             true,
             true);
            reportSettings.AddPropertyRow(
             LocalizedStrings.SurveyFigureReport_Northing,
             LocalizedStrings.SurveyFigureReport_Northing,
             true,
             true);

            reportSettings.AddPropertyRow(
             LocalizedStrings.SurveyFigureReport_Easting,
             LocalizedStrings.SurveyFigureReport_Easting,
             true,
             true);
            reportSettings.AddPropertyRow(
             LocalizedStrings.SurveyFigureReport_Elevation,
             LocalizedStrings.SurveyFigureReport_Elevation,
             true,
             true);

            reportSettings.AddPropertyRow(
             LocalizedStrings.SurveyFigureReport_PointDescription,
             LocalizedStrings.SurveyFigureReport_PointDescription,
             true,
             true);

        }

        private void SurveyFigures_Load(object sender, EventArgs e)
        {
            // The filter must exist before the combo box gets a selection, because setting
            // SelectedItem or SelectedIndex raises SelectedIndexChanged at once, and that handler
            // resets and applies the filter.
            m_svDoc = C3DCOM.AeccSurveyDoc;
            surveyFiguresFilter = new SurveyFiguresFilter();

            foreach (Autodesk.AECC.Interop.Survey.AeccSurveyProject sp in m_svDoc.Projects)
            {
                this.cmbSurveyDatabase.Items.Add(sp.Name);
            }

            // With a current project its name is selected and remembered for Done; otherwise the
            // first name in the sorted list is selected and the flag records that nothing was
            // open.
            if (m_svDoc.CurrentProject != null)
            {
                m_sSvProjCur = m_svDoc.CurrentProject.Name;
                this.cmbSurveyDatabase.SelectedItem = m_svDoc.CurrentProject.Name;
                m_bIsSdbOpen = true;
            }
            else
            {
                this.cmbSurveyDatabase.SelectedIndex = 0;
                m_bIsSdbOpen = false;
            }

            WorkingFolder = m_svDoc.Projects.GetWorkingFolder();
            // Written again here because the selection handler that already ran set the text
            // before WorkingFolder had a value.
            this.txtSurveyDatabase.Text = WorkingFolder + "\\" + cmbSurveyDatabase.SelectedItem.ToString();

            // Assigning SelectedItem in code does not raise SelectionChangeCommitted, so the
            // filter flags are only set from these boxes when a filter check box is ticked or the
            // user changes the selection.
            cmbBreakline.SelectedItem = LocalizedStrings.ReportFormat_Include;
            cmbLotLine.SelectedItem = LocalizedStrings.ReportFormat_Include;
            cmbClosed.SelectedItem = LocalizedStrings.ReportFormat_Include;

        }

        /// <summary>
        /// Switching projects builds a new figure list and clears the site, style and name filters,
        /// since picks made for one project may not exist in another.
        /// </summary>
        private void cmbSurveyDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            surveyFigureSitesList.Clear();
            surveyFigureStylesList.Clear();
            surveyFigureNamesList.Clear();

            // From here on the filters and the report work with this project.
            m_svProj = m_svDoc.Projects.FindItem(this.cmbSurveyDatabase.SelectedItem);

            this.txtSurveyDatabase.Text = WorkingFolder + "\\" + cmbSurveyDatabase.SelectedItem.ToString();

            surveyFiguresList = new SurveyFiguresList(m_svProj);

            // Unticking a check box here raises its CheckedChanged handler when the state changes,
            // which disables the matching controls and applies the filters.
            this.chkFilterSite.Checked = false;
            surveyFiguresFilter.FilterBySite = false;
            // Setting the text to "*" raises TextChanged, which copies "*" into the filter; the
            // next line then overwrites it with an empty string, so the box shows "*" while the
            // filter string is empty.
            this.txtFigureSites.Text = "*";
            surveyFiguresFilter.FilterSites = "";
            this.chkFilterStyle.Checked = false;
            surveyFiguresFilter.FilterByStyle = false;
            this.txtFigureStyles.Text = "*";
            surveyFiguresFilter.FilterStyles = "";
            this.chkFilterNames.Checked = false;
            surveyFiguresFilter.FilterByName = false;
            this.txtFigureNames.Text = "*";
            surveyFiguresFilter.FilterNames = "";

            // If this button is not yet checked, checking it raises
            // rbFiguresinDbase_CheckedChanged and loads every figure from the project; if it
            // already is checked, no event fires and the new list is filtered as built.
            this.rbFiguresinDbase.Checked = true;
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        /// <summary>
        /// CheckedChanged fires on the button losing its check as well as the one gaining it, so
        /// each radio handler acts only when its own button is now checked.
        /// </summary>
        private void rbFiguresInDwg_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbFiguresInDwg.Checked)
            {
                this.btnSelectFromDrawing.Enabled = false;
                // Replaces the figure set with the figures found in the drawing, then filters that
                // set.
                surveyFiguresList.GetAllFiguresInDrawing();
                surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
            }
        }

        private void rbFiguresinDbase_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbFiguresinDbase.Checked)
            {
                this.btnSelectFromDrawing.Enabled = false;
                surveyFiguresList.GetAllFiguresinDatabase();
                surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
            }
        }

        private void rbSelectFiguresInDwg_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbSelectFiguresInDwg.Checked)
            {
                // Picking mode only enables the button; figures are gathered when the button is
                // pressed.
                this.btnSelectFromDrawing.Enabled = true;
            }
        }

        private void btnSelectFromDrawing_Click(object sender, EventArgs e)
        {
            // Builds the figure list for the selected project if none exists yet, so picking works
            // even before a list has been made.
            if (surveyFiguresList == null)
            {
                Autodesk.AECC.Interop.Survey.AeccSurveyProject svProj =
                  C3DCOM.AeccSurveyDoc.Projects.FindItem(this.cmbSurveyDatabase.SelectedItem);
                surveyFiguresList = new SurveyFiguresList(svProj);
            }

            // Filters are reapplied only when the selection reports success, so a cancelled pick
            // leaves the previous result in place.
            if (surveyFiguresList.GetFiguresBySelection())
                surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void chkFilterArea_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkFilterArea.Checked)
            {
                surveyFiguresFilter.FilterByArea = true;
                this.btnSelectObjectToDefineArea.Enabled = true;
            }
            else
            {
                surveyFiguresFilter.FilterByArea = false;
                // Dropping the area object means ticking the box again needs a new object before
                // an area can be used.
                surveyFiguresFilter.AreaObject = null;
                this.btnSelectObjectToDefineArea.Enabled = false;
            }
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void btnSelectObjectToDefineArea_Click(object sender, EventArgs e)
        {
            // The filter picks its own area object and returns false when none was set, in which
            // case nothing is refiltered.
            if (surveyFiguresFilter.SetAreaObject())
                surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void chkFilterBreakline_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkFilterBreakline.Checked)
            {
                this.cmbBreakline.Enabled = true;
                surveyFiguresFilter.FilterByBreakline = true;
                // Item 0 sets the breakline flag to true and item 1 to false; with no selection
                // (index -1) the earlier value is kept.
                switch (this.cmbBreakline.SelectedIndex)
                {
                    case 0:
                        surveyFiguresFilter.IsBreakline = true;
                        break;
                    case 1:
                        surveyFiguresFilter.IsBreakline = false;
                        break;
                }
            }
            else
            {
                surveyFiguresFilter.FilterByBreakline = false;
                this.cmbBreakline.Enabled = false;
            }
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void chkFilterLotLine_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkFilterLotLine.Checked)
            {
                this.cmbLotLine.Enabled = true;
                surveyFiguresFilter.FilterByLotline = true;
                switch (this.cmbLotLine.SelectedIndex)
                {
                    case 0:
                        surveyFiguresFilter.IsLotline = true;
                        break;
                    case 1:
                        surveyFiguresFilter.IsLotline = false;
                        break;
                }
            }
            else
            {
                surveyFiguresFilter.FilterByLotline = false;
                this.cmbLotLine.Enabled = false;
            }
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void chkFilterClosed_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkFilterClosed.Checked)
            {
                this.cmbClosed.Enabled = true;
                surveyFiguresFilter.FilterByClosed = true;
                switch (this.cmbClosed.SelectedIndex)
                {
                    case 0:
                        surveyFiguresFilter.IsClosed = true;
                        break;
                    case 1:
                        surveyFiguresFilter.IsClosed = false;
                        break;
                }
            }
            else
            {
                surveyFiguresFilter.FilterByClosed = false;
                this.cmbClosed.Enabled = false;
            }
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        /// <summary>
        /// Raised only when the user changes the selection, not when code sets it, so this re-reads
        /// the index and refilters; the same index rule holds as in the check box handler.
        /// </summary>
        private void cmbBreakline_SelectionChangeCommitted(object sender, EventArgs e)
        {
            switch (this.cmbBreakline.SelectedIndex)
            {
                case 0:
                    surveyFiguresFilter.IsBreakline = true;
                    break;
                case 1:
                    surveyFiguresFilter.IsBreakline = false;
                    break;
            }
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void cmbLotLine_SelectionChangeCommitted(object sender, EventArgs e)
        {
            switch (this.cmbLotLine.SelectedIndex)
            {
                case 0:
                    surveyFiguresFilter.IsLotline = true;
                    break;
                case 1:
                    surveyFiguresFilter.IsLotline = false;
                    break;
            }
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void cmbClosed_SelectionChangeCommitted(object sender, EventArgs e)
        {
            switch (this.cmbClosed.SelectedIndex)
            {
                case 0:
                    surveyFiguresFilter.IsClosed = true;
                    break;
                case 1:
                    surveyFiguresFilter.IsClosed = false;
                    break;
            }
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void chkFilterSite_CheckedChanged(object sender, EventArgs e)
        {

            // When the site filter is switched on, the current text is copied in at once because
            // TextChanged may not have run since the filter was last reset.
            if (chkFilterSite.Checked)
            {
                txtFigureSites.Enabled = true;
                btnSites.Enabled = true;

                surveyFiguresFilter.FilterBySite = true;
                surveyFiguresFilter.FilterSites = txtFigureSites.Text;

            }
            else
            {
                surveyFiguresFilter.FilterBySite = false;
                btnSites.Enabled = false;
                txtFigureSites.Enabled = false;

            }

            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);

        }

        private void chkFilterStyle_CheckedChanged(object sender, EventArgs e)
        {

            if (chkFilterStyle.Checked)
            {
                txtFigureStyles.Enabled = true;
                btnFigureStyles.Enabled = true;

                surveyFiguresFilter.FilterByStyle = true;
                surveyFiguresFilter.FilterStyles = txtFigureStyles.Text;
            }
            else
            {
                surveyFiguresFilter.FilterByStyle = false;
                btnFigureStyles.Enabled = false;
                txtFigureStyles.Enabled = false;

            }

            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void chkFilterNames_CheckedChanged(object sender, EventArgs e)
        {

            if (chkFilterNames.Checked)
            {
                txtFigureNames.Enabled = true;
                btnFigureNames.Enabled = true;

                surveyFiguresFilter.FilterByName = true;
                surveyFiguresFilter.FilterNames = txtFigureNames.Text;
            }
            else
            {
                surveyFiguresFilter.FilterByName = false;
                btnFigureNames.Enabled = false;
                txtFigureNames.Enabled = false;

            }

            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        /// <summary>
        /// Runs on every edit, so the filter string and the filtered set follow each keystroke,
        /// whether or not the site check box is ticked.
        /// </summary>
        private void txtFigureSites_TextChanged(object sender, EventArgs e)
        {
            surveyFiguresFilter.FilterSites = txtFigureSites.Text;
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void txtFigureStyles_TextChanged(object sender, EventArgs e)
        {
            surveyFiguresFilter.FilterStyles = txtFigureStyles.Text;
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        private void txtFigureNames_TextChanged(object sender, EventArgs e)
        {
            surveyFiguresFilter.FilterNames = txtFigureNames.Text;
            surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
        }

        /// <summary>
        /// Gathers the distinct trimmed site names of all figures in the current set, not just the
        /// filtered ones, for the user to choose from.
        /// </summary>
        private void btnSites_Click(object sender, EventArgs e)
        {
            surveyFigureSitesList.Clear();
            // TrimExcess after Clear releases the capacity left over from the previous run.
            surveyFigureSitesList.TrimExcess();

            foreach (Autodesk.AECC.Interop.Survey.AeccSurveyFigure figure in surveyFiguresList.FigureList)
            {
                // BinarySearch returns the bitwise complement of the insertion point when the
                // value is missing, so the list stays sorted and free of duplicates; for ["A","C"]
                // searching "B" returns -2, and ~(-2) = 1 inserts it between them.
                int index = surveyFigureSitesList.BinarySearch(figure.Site.Trim());
                if (index < 0)
                    surveyFigureSitesList.Insert(~index, figure.Site.Trim());
            }
            // The inserts already keep the list sorted, so this Sort leaves the order as it is.
            surveyFigureSitesList.Sort();

            SurveyFigureFilterGenericList dialog = new SurveyFigureFilterGenericList("Select Sites", surveyFigureSitesList);
            dialog.ShowDialog();

            // Only on OK are the checked sites joined with commas, such as "North,South", written
            // to the text box and applied; the text change also raises TextChanged, which applies
            // the filter as well.
            if (dialog.DialogResult == DialogResult.OK)
            {
                string[] siteArray = new string[dialog.ListItemsChecked.Count];
                dialog.ListItemsChecked.CopyTo(siteArray);

                txtFigureSites.Text = String.Join(",", siteArray);

                surveyFiguresFilter.FilterSites = txtFigureSites.Text;
                surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
            }
        }

        /// <summary>
        /// Same distinct, sorted collection as for sites, built from each figure's style.
        /// </summary>
        private void btnFigureStyles_Click(object sender, EventArgs e)
        {
            surveyFigureStylesList.Clear();
            surveyFigureStylesList.TrimExcess();

            foreach (Autodesk.AECC.Interop.Survey.AeccSurveyFigure figure in surveyFiguresList.FigureList)
            {
                int index = surveyFigureStylesList.BinarySearch(figure.Style.Trim());
                if (index < 0)
                    surveyFigureStylesList.Insert(~index, figure.Style.Trim());
            }
            surveyFigureStylesList.Sort();

            SurveyFigureFilterGenericList dialog = new SurveyFigureFilterGenericList("Select Figure Styles", surveyFigureStylesList);
            dialog.ShowDialog();

            if (dialog.DialogResult == DialogResult.OK)
            {
                string[] styleArray = new string[dialog.ListItemsChecked.Count];
                dialog.ListItemsChecked.CopyTo(styleArray);

                txtFigureStyles.Text = String.Join(",", styleArray);

                surveyFiguresFilter.FilterStyles = txtFigureStyles.Text;
                surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
            }

        }

        /// <summary>
        /// Same distinct, sorted collection as for sites, built from each figure's name.
        /// </summary>
        private void btnFigureNames_Click(object sender, EventArgs e)
        {
            surveyFigureNamesList.Clear();
            surveyFigureNamesList.TrimExcess();

            foreach (Autodesk.AECC.Interop.Survey.AeccSurveyFigure figure in surveyFiguresList.FigureList)
            {
                int index = surveyFigureNamesList.BinarySearch(figure.Name.Trim());
                if (index < 0)
                    surveyFigureNamesList.Insert(~index, figure.Name.Trim());
            }
            surveyFigureNamesList.Sort();

            SurveyFigureFilterGenericList dialog = new SurveyFigureFilterGenericList("Select Figure Names", surveyFigureNamesList);
            dialog.ShowDialog();

            if (dialog.DialogResult == DialogResult.OK)
            {
                string[] nameArray = new string[dialog.ListItemsChecked.Count];
                dialog.ListItemsChecked.CopyTo(nameArray);

                txtFigureNames.Text = String.Join(",", nameArray);

                surveyFiguresFilter.FilterNames = txtFigureNames.Text;
                surveyFiguresFilter.ApplyFilters(surveyFiguresList.FigureList);
            }
        }

        /// <summary>
        /// Runs for Enter and Escape too, since this button is both AcceptButton and CancelButton.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            if (m_svProj != null)
            {
                // When no project was open at load, the one opened here is closed; when one was
                // open and another was chosen, the chosen one is closed and the earlier one
                // reopened; when they are the same, it stays open.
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

            // References are dropped so the figure set and filter state are not kept by this form
            // after it closes.
            surveyFiguresList = null;
            surveyFiguresFilter = null;

            this.Close();
        }

        // SurveyFigureNodePointReport
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            WriteReport();
        }

        /// <summary>
        /// Formats a northing or easting with the drawing's coordinate display settings.
        /// </summary>
        private string FormatCoordSettings(double distance)
        {
            // Read from the drawing's point settings on every call rather than cached. Unit,
            // rounding and sign are cast to the enum types FormatDistance takes.
            Autodesk.AECC.Interop.Land.AeccSettingsCoordinate CoordinateSettings = C3DCOM.AeccDb.Settings.PointSettings.AmbientSettings.CoordinateSettings;

            return FormattingUtilities.FormatDistance(distance, (Autodesk.AECC.Interop.Pipe.AeccUnitType)CoordinateSettings.Unit.Value, CoordinateSettings.Precision.Value, (int)CoordinateSettings.Rounding.Value, (Autodesk.AECC.Interop.Pipe.AeccUnitCoordinateType)CoordinateSettings.Sign.Value, false);
        }

        /// <summary>
        /// Formats an elevation like FormatCoordSettings, but from the drawing's elevation
        /// settings.
        /// </summary>
        private string FormatElevSettings(double distance)
        {

            Autodesk.AECC.Interop.Land.AeccSettingsElevation ElevationSettings = C3DCOM.AeccDb.Settings.PointSettings.AmbientSettings.ElevationSettings;

            return FormattingUtilities.FormatDistance(distance, (Autodesk.AECC.Interop.Pipe.AeccUnitType)ElevationSettings.Unit.Value, ElevationSettings.Precision.Value, (int)ElevationSettings.Rounding.Value, (Autodesk.AECC.Interop.Pipe.AeccUnitCoordinateType)ElevationSettings.Sign.Value, false);
        }

        /// <summary>
        /// Writes the HTML to the temporary file from ReportSettings and, alongside, builds
        /// plain-text Header and Rows; both lists are handed to ReportSettings before
        /// GenerateReport, so they must be complete by then.
        /// </summary>
        private void WriteReport()
        {
            m_header = new List<string>();

            HTMLReportWriter writer = new HTMLReportWriter(reportSettings.TempHTMLFile);
            writer.HtmlBegin();

            writer.RenderHeader(LocalizedStrings.SurveyFigureNodePointReport_Html_Title);

            m_header.Add(LocalizedStrings.SurveyFigureNodePointReport_Html_Title);

            writer.BodyBegin();
            writer.RenderH(LocalizedStrings.SurveyFigureNodePointReport_Html_Title, 1, "center");

            // The writer adds the user setting lines to the header list through the ref, after the
            // title added just above.
            writer.RenderUserSetting(ref m_header);

            writer.RenderDateInfo();
            writer.RenderBr();
            writer.RenderLine(LocalizedStrings.SurveyFigureReport_SurveyProject + ":  " + this.cmbSurveyDatabase.SelectedItem.ToString(), false);

            m_rows = new List<string>();

            // Only figures that passed the current filters are reported, in the order the filter
            // holds them.
            foreach (Autodesk.AECC.Interop.Survey.AeccSurveyFigure surveyFigure in surveyFiguresFilter.FigureListFiltered)
            {
                AppendReport(surveyFigure, writer);
            }
            writer.BodyEnd();
            writer.HtmlEnd();

            reportSettings.Header = m_header;
            reportSettings.Rows = m_rows;

            reportSettings.GenerateReport();
        }

        /// <summary>
        /// Adds one figure as a horizontal rule, a name line and a table with one header row and
        /// one row per node, and adds the same content to m_rows as tab-separated text.
        /// </summary>
        private void AppendReport(Autodesk.AECC.Interop.Survey.AeccSurveyFigure surveyFigure, HTMLReportWriter writer)
        {
            // Null figures, figures without nodes and a null writer are skipped without output, so
            // such figures leave no name line in either the HTML or the rows.
            if (surveyFigure == null)
                return;

            if (surveyFigure.FigureNodes.Count == 0)
                return;

            if (writer == null)
                return;

            writer.RenderHr();
            writer.RenderLine(LocalizedStrings.SurveyFigureName + ":  " + surveyFigure.Name, false);

            m_rows.Add(LocalizedStrings.SurveyFigureName + ":  " + surveyFigure.Name);

            writer.RenderBr();

            writer.TableBegin("1", "100%");

            // Column keys and header texts both come from this one dictionary; its Keys and Values
            // enumerate in the same order, so each header cell lines up with the data cell written
            // for its key.
            Dictionary<string, string> reportFormat = reportSettings.GetReportSettings();

            writer.TrBegin();
            string sHeaderRow = string.Empty;
            int k = 0;
            string sValue;

            foreach (string val in reportFormat.Values)
            {
                writer.RenderTd(val, true, "center", null, null, null, null);
                // The counter keeps a tab off the first value, so three columns give "a\tb\tc".
                if (k == 0)
                    sHeaderRow = val;
                else
                    sHeaderRow += "\t" + val;
                k++;
            }

            m_rows.Add(sHeaderRow);
            sHeaderRow = string.Empty;
            k = 0;

            writer.TrEnd();

            foreach (Autodesk.AECC.Interop.Survey.AeccSurveyFigureNode node in surveyFigure.FigureNodes)
            {
                writer.TrBegin();

                string sNodeRow = string.Empty;

                foreach (string key in reportFormat.Keys)
                {

                    if (key == LocalizedStrings.SurveyFigureReport_NodeNumber)
                    {
                        sValue = node.NodeNumber.ToString();
                    }
                    else if (key == LocalizedStrings.SurveyFigureReport_PointNumber)
                    {
                        // A point number of 0 is written as "0", while the name and description
                        // columns treat 0 as no linked point and stay blank.
                        sValue = node.Point0.ToString();
                    }
                    else if (key == LocalizedStrings.SurveyFigureReport_PointName)
                    {
                        if (node.Point0 != 0)
                        {
                            try
                            {
                                // A failed lookup is caught and gives an empty cell rather than
                                // stopping the report.
                                sValue = m_svProj.GetPointByNumber(node.Point0).Name;
                            }
                            catch (System.Exception)
                            {
                                sValue = "";
                            }
                        }
                        else
                        {
                            sValue = "";
                        }
                    }
                    else if (key == LocalizedStrings.SurveyFigureReport_Northing)
                    {
                        // Northing comes from the node's Y and easting from its X; each is scaled
                        // by the filter before being formatted with the coordinate settings.
                        sValue = FormatCoordSettings(surveyFiguresFilter.ScaleFigureCoordinate(node.Y)).ToString();

                    }
                    else if (key == LocalizedStrings.SurveyFigureReport_Easting)
                    {
                        sValue = FormatCoordSettings(surveyFiguresFilter.ScaleFigureCoordinate(node.X)).ToString();

                    }
                    else if (key == LocalizedStrings.SurveyFigureReport_Elevation)
                    {
                        // Elevation uses Z, scaled the same way but formatted with the elevation
                        // settings.
                        sValue = FormatElevSettings(surveyFiguresFilter.ScaleFigureCoordinate(node.Z)).ToString();
                    }
                    else if (key == LocalizedStrings.SurveyFigureReport_PointDescription)
                    {
                        if (node.Point0 != 0)
                        {
                            try
                            {
                                sValue = m_svProj.GetPointByNumber(node.Point0).Description;
                            }
                            catch (System.Exception)
                            {
                                sValue = "";
                            }
                        }
                        else
                        {
                            sValue = "";
                        }
                    }
                    else
                    {
                        // A key matching none of the known strings still gets an empty cell, so
                        // every row keeps as many cells as the header row.
                        sValue = "";
                    }
                    writer.RenderTd(sValue, false, "right", null, null, null, null);
                    // Builds the text row like the header, for example node 3 at point 12 starting
                    // "3\t12".
                    if (k == 0)
                        sNodeRow = sValue;
                    else
                        sNodeRow += "\t" + sValue;
                    k++;
                }
                writer.TrEnd();
                m_rows.Add(sNodeRow);
                sNodeRow = string.Empty;
                k = 0;
            }
            writer.TableEnd();

            writer.RenderBr();

        }

        /// <summary>
        /// Disposes the designer's component container when disposing managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the event handlers; rbFiguresinDbase is set
        /// checked before its handler is attached, so that initial state raises no event, and the
        /// project combo box is sorted, so index 0 in Load is the first name alphabetically.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyFigures));
            this.btnDone = new System.Windows.Forms.Button();
            this.btnCreateReport = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtSurveyDatabase = new System.Windows.Forms.TextBox();
            this.cmbSurveyDatabase = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbFiguresinDbase = new System.Windows.Forms.RadioButton();
            this.btnSelectFromDrawing = new System.Windows.Forms.Button();
            this.rbSelectFiguresInDwg = new System.Windows.Forms.RadioButton();
            this.rbFiguresInDwg = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtFigureStyles = new System.Windows.Forms.TextBox();
            this.txtFigureSites = new System.Windows.Forms.TextBox();
            this.btnFigureNames = new System.Windows.Forms.Button();
            this.btnSites = new System.Windows.Forms.Button();
            this.btnFigureStyles = new System.Windows.Forms.Button();
            this.cmbClosed = new System.Windows.Forms.ComboBox();
            this.cmbLotLine = new System.Windows.Forms.ComboBox();
            this.cmbBreakline = new System.Windows.Forms.ComboBox();
            this.chkFilterClosed = new System.Windows.Forms.CheckBox();
            this.chkFilterSite = new System.Windows.Forms.CheckBox();
            this.chkFilterStyle = new System.Windows.Forms.CheckBox();
            this.chkFilterLotLine = new System.Windows.Forms.CheckBox();
            this.chkFilterBreakline = new System.Windows.Forms.CheckBox();
            this.txtFigureNames = new System.Windows.Forms.TextBox();
            this.chkFilterNames = new System.Windows.Forms.CheckBox();
            this.chkFilterArea = new System.Windows.Forms.CheckBox();
            this.btnSelectObjectToDefineArea = new System.Windows.Forms.Button();
            this.gbDescription = new System.Windows.Forms.GroupBox();
            this.txtDescription = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.reportSettings = new Autodesk.Civil.Custom.Controls.ReportSettings();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.gbDescription.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnDone, "btnDone");
            this.btnDone.Name = "btnDone";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnCreateReport
            // 
            resources.ApplyResources(this.btnCreateReport, "btnCreateReport");
            this.btnCreateReport.Name = "btnCreateReport";
            this.btnCreateReport.UseVisualStyleBackColor = true;
            this.btnCreateReport.Click += new System.EventHandler(this.btnCreateReport_Click);
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.txtSurveyDatabase);
            this.groupBox4.Controls.Add(this.cmbSurveyDatabase);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // txtSurveyDatabase
            // 
            resources.ApplyResources(this.txtSurveyDatabase, "txtSurveyDatabase");
            this.txtSurveyDatabase.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtSurveyDatabase.Name = "txtSurveyDatabase";
            // 
            // cmbSurveyDatabase
            // 
            this.cmbSurveyDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSurveyDatabase.FormattingEnabled = true;
            resources.ApplyResources(this.cmbSurveyDatabase, "cmbSurveyDatabase");
            this.cmbSurveyDatabase.Name = "cmbSurveyDatabase";
            this.cmbSurveyDatabase.Sorted = true;
            this.cmbSurveyDatabase.SelectedIndexChanged += new System.EventHandler(this.cmbSurveyDatabase_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.rbFiguresinDbase);
            this.groupBox3.Controls.Add(this.btnSelectFromDrawing);
            this.groupBox3.Controls.Add(this.rbSelectFiguresInDwg);
            this.groupBox3.Controls.Add(this.rbFiguresInDwg);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // rbFiguresinDbase
            // 
            resources.ApplyResources(this.rbFiguresinDbase, "rbFiguresinDbase");
            this.rbFiguresinDbase.Checked = true;
            this.rbFiguresinDbase.Name = "rbFiguresinDbase";
            this.rbFiguresinDbase.TabStop = true;
            this.rbFiguresinDbase.UseVisualStyleBackColor = true;
            this.rbFiguresinDbase.CheckedChanged += new System.EventHandler(this.rbFiguresinDbase_CheckedChanged);
            // 
            // btnSelectFromDrawing
            // 
            resources.ApplyResources(this.btnSelectFromDrawing, "btnSelectFromDrawing");
            this.btnSelectFromDrawing.Name = "btnSelectFromDrawing";
            this.btnSelectFromDrawing.UseVisualStyleBackColor = true;
            this.btnSelectFromDrawing.Click += new System.EventHandler(this.btnSelectFromDrawing_Click);
            // 
            // rbSelectFiguresInDwg
            // 
            resources.ApplyResources(this.rbSelectFiguresInDwg, "rbSelectFiguresInDwg");
            this.rbSelectFiguresInDwg.Name = "rbSelectFiguresInDwg";
            this.rbSelectFiguresInDwg.UseVisualStyleBackColor = true;
            this.rbSelectFiguresInDwg.CheckedChanged += new System.EventHandler(this.rbSelectFiguresInDwg_CheckedChanged);
            // 
            // rbFiguresInDwg
            // 
            resources.ApplyResources(this.rbFiguresInDwg, "rbFiguresInDwg");
            this.rbFiguresInDwg.Name = "rbFiguresInDwg";
            this.rbFiguresInDwg.UseVisualStyleBackColor = true;
            this.rbFiguresInDwg.CheckedChanged += new System.EventHandler(this.rbFiguresInDwg_CheckedChanged);
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.txtFigureStyles);
            this.groupBox5.Controls.Add(this.txtFigureSites);
            this.groupBox5.Controls.Add(this.btnFigureNames);
            this.groupBox5.Controls.Add(this.btnSites);
            this.groupBox5.Controls.Add(this.btnFigureStyles);
            this.groupBox5.Controls.Add(this.cmbClosed);
            this.groupBox5.Controls.Add(this.cmbLotLine);
            this.groupBox5.Controls.Add(this.cmbBreakline);
            this.groupBox5.Controls.Add(this.chkFilterClosed);
            this.groupBox5.Controls.Add(this.chkFilterSite);
            this.groupBox5.Controls.Add(this.chkFilterStyle);
            this.groupBox5.Controls.Add(this.chkFilterLotLine);
            this.groupBox5.Controls.Add(this.chkFilterBreakline);
            this.groupBox5.Controls.Add(this.txtFigureNames);
            this.groupBox5.Controls.Add(this.chkFilterNames);
            this.groupBox5.Controls.Add(this.chkFilterArea);
            this.groupBox5.Controls.Add(this.btnSelectObjectToDefineArea);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // txtFigureStyles
            // 
            resources.ApplyResources(this.txtFigureStyles, "txtFigureStyles");
            this.txtFigureStyles.Name = "txtFigureStyles";
            this.txtFigureStyles.TextChanged += new System.EventHandler(this.txtFigureStyles_TextChanged);
            // 
            // txtFigureSites
            // 
            resources.ApplyResources(this.txtFigureSites, "txtFigureSites");
            this.txtFigureSites.Name = "txtFigureSites";
            this.txtFigureSites.TextChanged += new System.EventHandler(this.txtFigureSites_TextChanged);
            // 
            // btnFigureNames
            // 
            resources.ApplyResources(this.btnFigureNames, "btnFigureNames");
            this.btnFigureNames.Name = "btnFigureNames";
            this.btnFigureNames.UseVisualStyleBackColor = true;
            this.btnFigureNames.Click += new System.EventHandler(this.btnFigureNames_Click);
            // 
            // btnSites
            // 
            resources.ApplyResources(this.btnSites, "btnSites");
            this.btnSites.Name = "btnSites";
            this.btnSites.UseVisualStyleBackColor = true;
            this.btnSites.Click += new System.EventHandler(this.btnSites_Click);
            // 
            // btnFigureStyles
            // 
            resources.ApplyResources(this.btnFigureStyles, "btnFigureStyles");
            this.btnFigureStyles.Name = "btnFigureStyles";
            this.btnFigureStyles.UseVisualStyleBackColor = true;
            this.btnFigureStyles.Click += new System.EventHandler(this.btnFigureStyles_Click);
            // 
            // cmbClosed
            // 
            resources.ApplyResources(this.cmbClosed, "cmbClosed");
            this.cmbClosed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClosed.FormattingEnabled = true;
            this.cmbClosed.Items.AddRange(new object[] {
            resources.GetString("cmbClosed.Items"),
            resources.GetString("cmbClosed.Items1")});
            this.cmbClosed.Name = "cmbClosed";
            this.cmbClosed.SelectionChangeCommitted += new System.EventHandler(this.cmbClosed_SelectionChangeCommitted);
            // 
            // cmbLotLine
            // 
            resources.ApplyResources(this.cmbLotLine, "cmbLotLine");
            this.cmbLotLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLotLine.FormattingEnabled = true;
            this.cmbLotLine.Items.AddRange(new object[] {
            resources.GetString("cmbLotLine.Items"),
            resources.GetString("cmbLotLine.Items1")});
            this.cmbLotLine.Name = "cmbLotLine";
            this.cmbLotLine.SelectionChangeCommitted += new System.EventHandler(this.cmbLotLine_SelectionChangeCommitted);
            // 
            // cmbBreakline
            // 
            resources.ApplyResources(this.cmbBreakline, "cmbBreakline");
            this.cmbBreakline.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBreakline.FormattingEnabled = true;
            this.cmbBreakline.Items.AddRange(new object[] {
            resources.GetString("cmbBreakline.Items"),
            resources.GetString("cmbBreakline.Items1")});
            this.cmbBreakline.Name = "cmbBreakline";
            this.cmbBreakline.SelectionChangeCommitted += new System.EventHandler(this.cmbBreakline_SelectionChangeCommitted);
            // 
            // chkFilterClosed
            // 
            resources.ApplyResources(this.chkFilterClosed, "chkFilterClosed");
            this.chkFilterClosed.Name = "chkFilterClosed";
            this.chkFilterClosed.UseVisualStyleBackColor = true;
            this.chkFilterClosed.CheckedChanged += new System.EventHandler(this.chkFilterClosed_CheckedChanged);
            // 
            // chkFilterSite
            // 
            resources.ApplyResources(this.chkFilterSite, "chkFilterSite");
            this.chkFilterSite.Name = "chkFilterSite";
            this.chkFilterSite.UseVisualStyleBackColor = true;
            this.chkFilterSite.CheckedChanged += new System.EventHandler(this.chkFilterSite_CheckedChanged);
            // 
            // chkFilterStyle
            // 
            resources.ApplyResources(this.chkFilterStyle, "chkFilterStyle");
            this.chkFilterStyle.Name = "chkFilterStyle";
            this.chkFilterStyle.UseVisualStyleBackColor = true;
            this.chkFilterStyle.CheckedChanged += new System.EventHandler(this.chkFilterStyle_CheckedChanged);
            // 
            // chkFilterLotLine
            // 
            resources.ApplyResources(this.chkFilterLotLine, "chkFilterLotLine");
            this.chkFilterLotLine.Name = "chkFilterLotLine";
            this.chkFilterLotLine.UseVisualStyleBackColor = true;
            this.chkFilterLotLine.CheckedChanged += new System.EventHandler(this.chkFilterLotLine_CheckedChanged);
            // 
            // chkFilterBreakline
            // 
            resources.ApplyResources(this.chkFilterBreakline, "chkFilterBreakline");
            this.chkFilterBreakline.Name = "chkFilterBreakline";
            this.chkFilterBreakline.UseVisualStyleBackColor = true;
            this.chkFilterBreakline.CheckedChanged += new System.EventHandler(this.chkFilterBreakline_CheckedChanged);
            // 
            // txtFigureNames
            // 
            resources.ApplyResources(this.txtFigureNames, "txtFigureNames");
            this.txtFigureNames.Name = "txtFigureNames";
            this.txtFigureNames.TextChanged += new System.EventHandler(this.txtFigureNames_TextChanged);
            // 
            // chkFilterNames
            // 
            resources.ApplyResources(this.chkFilterNames, "chkFilterNames");
            this.chkFilterNames.Name = "chkFilterNames";
            this.chkFilterNames.UseVisualStyleBackColor = true;
            this.chkFilterNames.CheckedChanged += new System.EventHandler(this.chkFilterNames_CheckedChanged);
            // 
            // chkFilterArea
            // 
            resources.ApplyResources(this.chkFilterArea, "chkFilterArea");
            this.chkFilterArea.Name = "chkFilterArea";
            this.chkFilterArea.UseVisualStyleBackColor = true;
            this.chkFilterArea.CheckedChanged += new System.EventHandler(this.chkFilterArea_CheckedChanged);
            // 
            // btnSelectObjectToDefineArea
            // 
            resources.ApplyResources(this.btnSelectObjectToDefineArea, "btnSelectObjectToDefineArea");
            this.btnSelectObjectToDefineArea.Name = "btnSelectObjectToDefineArea";
            this.btnSelectObjectToDefineArea.UseVisualStyleBackColor = true;
            this.btnSelectObjectToDefineArea.Click += new System.EventHandler(this.btnSelectObjectToDefineArea_Click);
            // 
            // gbDescription
            // 
            resources.ApplyResources(this.gbDescription, "gbDescription");
            this.gbDescription.Controls.Add(this.txtDescription);
            this.gbDescription.Name = "gbDescription";
            this.gbDescription.TabStop = false;
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            // 
            // txtMessage
            // 
            resources.ApplyResources(this.txtMessage, "txtMessage");
            this.txtMessage.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Name = "txtMessage";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.gbDescription, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.reportSettings, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.groupBox4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // reportSettings
            // 
            resources.ApplyResources(this.reportSettings, "reportSettings");
            this.reportSettings.Name = "reportSettings";
            this.reportSettings.Parent = this;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnDone);
            this.panel1.Controls.Add(this.btnCreateReport);
            this.panel1.Name = "panel1";
            // 
            // SurveyFigures
            // 
            this.AcceptButton = this.btnDone;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDone;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.txtMessage);
            this.MinimizeBox = false;
            this.Name = "SurveyFigures";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SurveyFigures_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.gbDescription.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
