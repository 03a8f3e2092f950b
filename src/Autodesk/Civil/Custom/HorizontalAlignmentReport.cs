/*
 * Builds an HTML report of the COGO points that lie on alignments the user chooses, each limited
 * to an editable station range. On load the grid gets one row per alignment in the drawing. The
 * user ticks rows, edits the station ranges, sets a distance tolerance, or picks an alignment in
 * the drawing to tick its row. Create Report requires at least one ticked row. WriteReport then
 * opens an HTML writer on the ReportSettings temp file and calls AppendReport once for each ticked
 * row, producing one table per alignment sorted by point number. The report columns come from
 * m_rs: the fixed point properties added in the constructor plus one row per point user-defined
 * property, whose values getUDPValues reads through the COM database captured in the Load handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.Custom.Controls;
using Autodesk.Civil.Custom.Utilities;
using Autodesk.Civil.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.Civil.Custom
{
    public partial class HorizontalAlignmentReport : Form
    {
        // decalared a List of DataGridViewRow Which would ideally be maintained for the Point Udp's
        private List<DataGridViewRow> m_dgvrUdpColl = new List<DataGridViewRow>(); // all Point UDP's
        /// <summary>
        /// Names of every point user-defined property across all point classifications, gathered in
        /// the constructor. They become extra report-setting rows, and AppendReport matches them
        /// against data.UDPs.
        /// </summary>
        private List<string> m_sUdpColNames = new List<string>(); // names of the Above row collection
        /// <summary>
        /// Classification names returned by PointUtilities.GetPointUDPClasses; the constructor
        /// walks them to collect the property names above.
        /// </summary>
        private List<string> m_sUDP_Classes = new List<string>();
        private string m_sUDP_Class = string.Empty;
        /// <summary>
        /// COM database captured in the Load handler. getUDPValues uses it, so getUDPValues must
        /// not run before the form has loaded.
        /// </summary>
        private IAeccDatabase m_iaeccDb;
        /// <summary>
        /// Every user-defined property classification in the COM database, also set on load.
        /// getUDPValues iterates it and keeps only the point classifications.
        /// </summary>
        private IAeccUserDefinedPropertyClassifications m_iaeccUDP_Classes;

        private List<string> m_sUdpNames = new List<string>(); // No Longer Used


        /// <summary>
        /// Seeds m_rs with the fixed property rows, then appends one row per point user-defined
        /// property.
        /// </summary>
        public HorizontalAlignmentReport()
        {
            // Must run first, because m_rs only exists once InitializeComponent has created it.
            InitializeComponent();
            // Set up the Default Report Settings
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Station, LocalizedStrings.PointReport_Html_TblTitle_Station, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.Str_Property_StationOffset, LocalizedStrings.Str_StationOffset, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_PointNumber, LocalizedStrings.PointReport_Html_TblTitle_PointNumber, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_PointName, LocalizedStrings.PointReport_Html_TblTitle_PointName, false, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_PointGroup, LocalizedStrings.PointReport_Html_TblTitle_PointGroup, false, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Northing, LocalizedStrings.PointReport_Html_TblTitle_Northing, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Easting, LocalizedStrings.PointReport_Html_TblTitle_Easting, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_GridNorthing, LocalizedStrings.PointReport_Html_TblTitle_GridNorthing, false,true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_GridEasting, LocalizedStrings.PointReport_Html_TblTitle_GridEasting, false, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Latitude, LocalizedStrings.PointReport_Html_TblTitle_Latitude, false, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Longitude, LocalizedStrings.PointReport_Html_TblTitle_Longitude, false, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Elevation, LocalizedStrings.PointReport_Html_TblTitle_Elevation, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Description, LocalizedStrings.PointReport_Html_TblTitle_Description, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_RawDescription, LocalizedStrings.PointReport_Html_TblTitle_RawDescription, false, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Alignment, LocalizedStrings.PointReport_Html_TblTitle_Alignment, false, true);

            // The list fields are passed by ref so that RemovePropertyRows can act on m_rs and on
            // the UDP row and name collections before the lists are rebuilt.
            ReportSettings.RemovePropertyRows(ref m_rs, ref m_dgvrUdpColl, ref m_sUdpColNames);
            // Collects each point classification name and then each property name in it. A name
            // that appears in two classifications is added twice.
            m_sUDP_Classes = PointUtilities.GetPointUDPClasses();
            foreach (string sTempClass in m_sUDP_Classes)
            {
                List<IAeccUserDefinedProperty> uds = PointUtilities.GetPointUserDefinedProperties(sTempClass);
                foreach (IAeccUserDefinedProperty ud in uds)
                {
                    m_sUdpColNames.Add(ud.Name);
                }
            }
            // Adds the UDP names as report-setting rows and keeps the returned rows in
            // m_dgvrUdpColl. These calls pass false, false where the fixed rows pass true, true.
            m_dgvrUdpColl = ReportSettings.AddPropertyRows(ref m_rs, m_sUdpColNames, false, false, true); // Store them

        }

        /// <summary>
        /// Appends one UserDefinedProperty entry to ptData.UDPs for every property in every point
        /// classification, carrying its name, its value as text and its classification name. Values
        /// are read from the COM point. While they are read, the "_All Points" group is switched to
        /// apply all classifications, and its earlier setting is put back at the end.
        /// </summary>
        private void getUDPValues(IAeccPoint pt, ref PointNEData ptData)
        {
            // Change the settings in Prospector for All Points
            IAeccPointGroup pg = m_iaeccDb.PointGroups.Item("_All Points");
            // The current apply-way and classification are saved here so that the final call can
            // restore them after the read.
            AeccUDPClassificationApplyWay sWay;
            IAeccUserDefinedPropertyClassification udp = pg.GetUserDefinedPropertyClassification(out sWay);

            // Call the functions to make the needful changes
            pg.SetUserDefinedPropertyClassification(AeccUDPClassificationApplyWay.aeccUDPClassificationApplyAll, null);
            
            // for Each Classification
            foreach (IAeccUserDefinedPropertyClassification udpClassification in m_iaeccUDP_Classes)
            {
                // Non-point classifications are skipped, because their properties are not read
                // from a point.
                if (udpClassification.IsPointClassification)
                {
                    foreach (IAeccUserDefinedProperty udProperty in udpClassification.UserDefinedProperties)
                    {
                        UserDefinedProperty udpEntry = new UserDefinedProperty();
                        udpEntry.Name = udProperty.Name;
                        try
                        {
                            // The value is read by property name. If the read throws, the catch
                            // below stores an empty string so the point still gets an entry for
                            // that property.
                            udpEntry.Value = pt.GetUserDefinedPropertyValue(udProperty.Name).ToString();
                        }
                        catch
                        {
                            udpEntry.Value = string.Empty; // For uninitialized values
                        }
                        // Each entry records its classification name as well as the property name,
                        // since the report later matches on the name alone.
                        udpEntry.Classification = udProperty.Classification.Name;
                        ptData.UDPs.Add(udpEntry);
                    }
                }
            }
            // Restores the group's original classification choice. If anything above throws, this
            // line is not reached and "_All Points" stays on apply-all.
            pg.SetUserDefinedPropertyClassification(sWay, udp);
        }

        #region Event Handlers
        /// <summary>
        /// Captures the COM database and its classifications, then fills the grid with one row per
        /// alignment in the active document. It also sets the pick button's icon and shows a zero
        /// tolerance in the current distance format.
        /// </summary>
        private void HorizontalAlignmentReport_Load(object sender, EventArgs e)
        {
            m_iaeccDb = C3DCOM.AeccDb;
            m_iaeccUDP_Classes = m_iaeccDb.PointUserDefinedPropertyClassifications;
     
            CivilDocument civdoc = CivilApplication.ActiveDocument;
            Database currentDb = HostApplicationServices.WorkingDatabase;
            // The document lock and the read transaction cover the alignment reads. The
            // transaction is never committed, which is enough because nothing is written.
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction acTrans = currentDb.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // Each row is built in column order: Include, Name, Description,
                        // StartingStation, EndingStation. The rest of the form addresses these
                        // cells by index 0 to 4, so this order must match the designer's column
                        // order.
                        foreach (ObjectId alnId in civdoc.GetAlignmentIds())
                        {
                            Alignment aln = acTrans.GetObject(alnId, OpenMode.ForRead) as Alignment;
                            string[] arr = null;
                            // The Include cell starts as the string "False". Convert.ToBoolean
                            // later reads that as false, and a ticked checkbox as true.
                            List<string> sList = new System.Collections.Generic.List<string>
                            {
                                false.ToString(),           
                                aln.Name,
                                aln.Description,
                                aln.GetStationStringWithEquations(aln.StartingStation),
                                aln.GetStationStringWithEquations(aln.EndingStation)
                            };
                            arr = new string[sList.Count()];

                            sList.CopyTo(arr, 0);

                            // A failure on any alignment falls into the empty catch below. Rows
                            // already added stay in the grid, and the remaining alignments are not
                            // listed.
                            m_dgv.Rows.Add(arr);
                        }
                    }
                    catch
                    {
                    }
                }
                // The pick button gets a 16 by 16 bitmap taken from the alignment_pick icon
                // resource.
                btnSelectFromDrawing.Image = new Icon(LocalizedStrings.alignment_pick, 16, 16).ToBitmap();
            }
            // Zero is formatted with the current distance setting, so the box starts in the same
            // format that txtTolerance_Leave produces.
            txtTolerance.Text = GeneralFunctions.ConvertDistancetoCurrentAmbientSetting(0);
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Re-validates a station cell after editing. The alignment is found by the Name cell of
        /// the edited row, and only the two station columns are handled. Editing the Include
        /// checkbox ends here without changes.
        /// </summary>
        private void m_dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewTextBoxCell dgvCell;
            StationStringToRaw ssItem;
            Alignment aln = AlignmentUtilities.RetrieveAlignmentObjectFromName(m_dgv.Rows[e.RowIndex].Cells["Name"].Value.ToString());
            switch (m_dgv.Columns[e.ColumnIndex].Name)
            {
                case "StartingStation":
                    {
                        dgvCell = (DataGridViewTextBoxCell)m_dgv.Rows[e.RowIndex].Cells["StartingStation"];
                        try
                        {
                            // StationStringToRaw parses the typed text against this alignment's
                            // station equations. A valid entry is rewritten as its equated station
                            // string, so a later parse sees that normalized text.
                            ssItem = new StationStringToRaw(dgvCell.Value.ToString(), aln);
                            // When the parsed raw station equals -999999d, the cell is reset to
                            // the alignment's own starting station rather than keeping the typed
                            // value.
                            if (ssItem.RawStation != -999999d)
                                dgvCell.Value = ssItem.EquatedStation;
                            else
                                dgvCell.Value = aln.GetStationStringWithEquations(aln.StartingStation);
                        }
                        catch
                        {
                            // If parsing throws, the user is warned and the cell reverts to the
                            // alignment's starting station. This also covers an emptied cell,
                            // whose null Value makes ToString throw.
                            MessageBox.Show(LocalizedStrings.HorizontalAlignmentReport_Msg_NotValidStation,
                                LocalizedStrings.MsgForm_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            dgvCell.Value = aln.GetStationStringWithEquations(aln.StartingStation);
                        }
                        break;
                    }
                case "EndingStation":
                    {
                        dgvCell = (DataGridViewTextBoxCell)m_dgv.Rows[e.RowIndex].Cells["EndingStation"];
                        try
                        {
                            // Same parse-and-normalize path as the starting station, with the
                            // alignment's ending station used as the fallback.
                            ssItem = new StationStringToRaw(dgvCell.Value.ToString(), aln);
                            if (ssItem.RawStation != -999999d)
                                dgvCell.Value = ssItem.EquatedStation;
                            else
                                dgvCell.Value = aln.GetStationStringWithEquations(aln.EndingStation);
                        }
                        catch
                        {
                            MessageBox.Show(LocalizedStrings.HorizontalAlignmentReport_Msg_NotValidStation,
                                LocalizedStrings.MsgForm_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            dgvCell.Value = aln.GetStationStringWithEquations(aln.EndingStation);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Scans the Include column and stops at the first ticked row. WriteReport then handles
        /// every ticked row itself. If no row is ticked, only the warning is shown and no file is
        /// written.
        /// </summary>
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_dgv.Rows.Count; i++)
            {
                // Convert.ToBoolean accepts both the initial "False" string and the bool a
                // checkbox edit stores.
                if (Convert.ToBoolean(m_dgv.Rows[i].Cells[0].Value))
                {
                    WriteReport();
                    return;
                }
            }
            MessageBox.Show(LocalizedStrings.HorizontalAlignmentReport_Msg_NoAlignmentSelected, 
                LocalizedStrings.MsgForm_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Carries an alignment, its include flag and a raw station range. Instances sort by Name.
        /// </summary>
        internal class AlignmentItem : IComparable<AlignmentItem>
        {
            internal String Name { get; set; }
            internal Boolean Include { get; set; }
            internal Alignment AlignmentObj { get; set; }
            internal Double CurrentRawStartingStation { get; set; }
            internal Double CurrentRawEndingStation { get; set; }

            public Int32 CompareTo(AlignmentItem other)
            {
                // The comparison is ordinal, so upper case sorts before lower case: "Zeta" comes
                // before "alpha".
                return String.Compare(Name, other.Name, StringComparison.Ordinal);
            }
        }

        private void txtTolerance_Leave(object sender, EventArgs e)
        {
            string val = txtTolerance.Text;
            try
            {
                double sVal = Convert.ToDouble(val); // To Throw up any format exceptions
                txtTolerance.Text =
                    GeneralFunctions.ConvertDistancetoCurrentAmbientSetting(sVal);
            }
            catch
            {
                MessageBox.Show(LocalizedStrings.HorizontalAlignmentReport_Msg_InvalidToleranceValue,
                    LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtTolerance.Text =
                    GeneralFunctions.ConvertDistancetoCurrentAmbientSetting(0);
            }
        }

        // Based on the selection in the DataGridView, fetch all the points on all the alignments, write them to 
        // the Report
        private void WriteReport()
        {
            // Open the Report for Writing
            HTMLReportWriter hrw = new HTMLReportWriter(m_rs.TempHTMLFile);
            // The writer is sequential, so these calls must come in this order: the document and
            // header open, then the body with the title, user settings and date. Each AppendReport
            // call adds its section after these.
            hrw.HtmlBegin();
            hrw.RenderHeader(LocalizedStrings.HorizontalAlignmentreport_Html_Title);
            hrw.BodyBegin();
            hrw.RenderH(LocalizedStrings.HorizontalAlignmentreport_Html_Title, 1, "center");
            hrw.RenderUserSetting();
            hrw.RenderDateInfo();
            // One report section is written for each ticked row, in grid order. Unticked rows are
            // skipped.
            for (int i = 0; i < m_dgv.RowCount; i++)
            {
                DataGridViewRow dgvr = m_dgv.Rows[i];
                if (Convert.ToBoolean(dgvr.Cells[0].Value))
                {
                    AppendReport(dgvr, hrw);
                }
            }
            // The body and document are closed before GenerateReport, which works from the m_rs
            // temp file the writer was opened on.
            hrw.BodyEnd();
            hrw.HtmlEnd();
            m_rs.GenerateReport();
        }

        /// <summary>
        /// Writes one alignment's section: a rule, the name, the station range and a table. The
        /// header row follows the m_rs column order, and then comes one row per qualifying COGO
        /// point in ascending point-number order. The range is taken from the grid's station text,
        /// and the tolerance from txtTolerance.
        /// </summary>
        private void AppendReport(DataGridViewRow row, HTMLReportWriter hrw)
        {
            List<List<string>> lsValues;
            List<string> AllColumns = new List<string>();
            List<string> AllHeaders = new List<string>();
            // Write the alignment caption and open the table
            string sAlignmentName = row.Cells[1].Value.ToString();
            hrw.RenderHr();
            hrw.RenderLine(LocalizedStrings.AlignSta_Html_Align_Name + ":  " + sAlignmentName, false);
            // The range shown is the grid text as displayed, for example "1+00.00" to "5+00.00",
            // not the values after parsing.
            hrw.RenderLine(string.Format(LocalizedStrings.Alignment_Html_Station_Range, row.Cells[3].Value.ToString(), row.Cells[4].Value.ToString()), false);
            hrw.RenderBr();
            hrw.TableBegin("1", "100%");
            // get all active Report Columns
            foreach (KeyValuePair<string, string> kvpPair in m_rs.GetReportSettings())
            {
                AllColumns.Add(kvpPair.Key);
                AllHeaders.Add(kvpPair.Value);
            }
            // Write the filtered headers
            hrw.TrBegin();
            foreach(string sHeader in AllHeaders)
            {
                hrw.RenderTd(sHeader, true, "center", null, null, null, null);
            }
            hrw.TrEnd();

            lsValues = new List<List<string>>(); // capture all values to this.

            //active database information
            CivilDocument cDoc = CivilApplication.ActiveDocument;
            // Index of the last row filled in lsValues. It starts at -1, so after three points it
            // is 2.
            int lastRowIndex = -1;
            //set lock document
            var doc = Application.DocumentManager.MdiActiveDocument;
            // The lock is taken and the transaction started before the using blocks. The using
            // blocks dispose the transaction first and then the lock, and the transaction is never
            // committed, which suits a read-only scan.
            DocumentLock docLock = doc.LockDocument();
            Database db = doc.Database;
            Transaction acTrans = db.TransactionManager.StartTransaction();
            using (docLock)
            {
                // The active document's Database is not disposed here, because the document
                // still uses it.
                {
                    using (acTrans)
                    {
                        // Get Alignment
                        Alignment aln = AlignmentUtilities.RetrieveAlignmentObjectFromName(row.Cells[1].Value.ToString());

                        // Station Range
                        Double startStation = Convert.ToDouble(row.Cells[3].Value.ToString().Replace("+", ""));
                        // The plus sign is stripped before parsing, so "12+50.00" becomes 1250.00.
                        // Text that does not parse throws out of this method.
                        Double endStation = Convert.ToDouble(row.Cells[4].Value.ToString().Replace("+", ""));

                        // Collect Points
                        SortedDictionary<UInt32, PointNEData> sdPoints = new SortedDictionary<uint, PointNEData>();
                        double pointStation, pointStationOffset;
                        // Parsed from the box's current text, which txtTolerance_Leave keeps as a
                        // number formatted for the current setting.
                        double tolerance = Convert.ToDouble(txtTolerance.Text);
                        // Every COGO point in the document is tested against this alignment, so
                        // the cost grows with the number of points times the number of ticked
                        // alignments.
                        foreach (ObjectId oid in cDoc.CogoPoints)
                        {
                            CogoPoint cgPoint = oid.GetObject(OpenMode.ForRead) as CogoPoint;
                            ObjectId primaryGroupId = cgPoint.PrimaryPointGroupId;
                            // The point's primary group is opened only to record its name in the
                            // PointGroup column.
                            PointGroup pg = primaryGroupId.GetObject(OpenMode.ForRead) as PointGroup;
                            // IsPointOnAlignment decides inclusion from the range and tolerance,
                            // and returns the point's station and offset through the out
                            // parameters.
                            if (AlignmentUtilities.IsPointOnAlignment(aln, cgPoint, startStation, endStation, out pointStation, out pointStationOffset, tolerance))
                            {
                                // The dictionary is keyed by point number, so a number already
                                // collected is skipped. The SortedDictionary also keeps the keys
                                // in ascending order.
                                if (sdPoints.ContainsKey(cgPoint.PointNumber))
                                    continue;
                                else
                                {
                                    PointNEData ptData = new PointNEData();
                                    // Get UDP values
                                    IAeccPoint pt = cgPoint.AcadObject as IAeccPoint;
                                    // Reads the COM point's user-defined property values into
                                    // ptData.UDPs before the ordinary properties are filled in.
                                    getUDPValues(pt, ref ptData); // Gets all the Point UDP's values.

                                    //start reading point data
                                    ptData.Station = pointStation;
                                    ptData.StationOffset = pointStationOffset;

                                    // If reading the point name throws, an empty name is stored
                                    // instead.
                                    try
                                    {
                                        ptData.Name = cgPoint.PointName;
                                    }
                                    catch
                                    {
                                        ptData.Name = string.Empty;
                                    }
                                    ptData.Number = (int)cgPoint.PointNumber;
                                    ptData.PointGroup = pg.Name;
                                    ptData.Northing = cgPoint.Northing;
                                    ptData.Easting = cgPoint.Easting;
                                    // For Older Version
                                    try
                                    {
                                        // The grid and geographic reads below each have an empty
                                        // catch. When one throws, the field keeps the value
                                        // PointNEData gives it.
                                        ptData.GridNorthing = cgPoint.GridNorthing;
                                    }
                                    catch // For Older Version
                                    {
                                    }
                                    try
                                    {
                                        ptData.GridEasting = cgPoint.GridEasting;
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        ptData.Latitude = cgPoint.Latitude;
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        ptData.Longitude = cgPoint.Longitude;
                                    }
                                    catch
                                    {
                                    }
                                    ptData.Elevation = cgPoint.Elevation;
                                    ptData.FullDescription = cgPoint.FullDescription;
                                    ptData.RawDescription = cgPoint.RawDescription;

                                    //end read point data

                                    sdPoints.Add(cgPoint.PointNumber, ptData);
                                }
                            }
                        }
                        // write data to table

                        UInt32[] uiPtNum = new UInt32[sdPoints.Keys.Count];
                        // Copying the keys out of the SortedDictionary gives the point numbers in
                        // ascending order, for example 12, 40, 103.
                        sdPoints.Keys.CopyTo(uiPtNum, 0);// Sorted At This Point.

                        foreach (uint pointNum in uiPtNum)
                        {
                            PointNEData data = sdPoints[pointNum];
                            // Replace Spaces with Underscores (_)
                            foreach(UserDefinedProperty udp in data.UDPs)
                            {
                                // Spaces in UDP names are changed to underscores, matching how
                                // each column key is rewritten below. A UDP named "Survey Date"
                                // therefore matches the column "Survey Date".
                                udp.Name = udp.Name.Replace(" ", "_");
                            }
                            lsValues.Add(new List<string>());
                            lastRowIndex++;
                            for (int j = 0; j < AllColumns.Count; j++)
                            {
                                
                                // Each column adds at most one cell to the current row. Which
                                // value goes in is chosen by comparing the underscored key with
                                // the fixed property keys, and otherwise with the UDP names.
                                string sCurColumn = AllColumns[j].Replace(" ", "_");
                                // When a single cell throws, the empty catch skips that cell, and
                                // the rest of the row and table are still built.
                                try // Extremely Important to let the program continue.
                                {
                                    if (sCurColumn == LocalizedStrings.PointReport_Property_Station)
                                    {
                                        // The station is written with the alignment's station
                                        // equations, in the same form as the grid's station cells.
                                        lsValues[lastRowIndex].Add(aln.GetStationStringWithEquations(data.Station));
                                    }
                                    if (sCurColumn == LocalizedStrings.Str_Property_StationOffset)
                                    {
                                        lsValues[lastRowIndex].Add(FormattingUtilities.ConvertDistanceToCurrentAmbientSetting(data.StationOffset));
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_PointNumber)
                                    {
                                        lsValues[lastRowIndex].Add(data.Number.ToString());
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_PointName)
                                    {
                                        lsValues[lastRowIndex].Add(data.Name);
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_Northing)
                                    {
                                        lsValues[lastRowIndex].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(data.Northing).ToString());
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_Easting)
                                    {
                                        lsValues[lastRowIndex].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(data.Easting).ToString());
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_Elevation)
                                    {
                                        // An elevation at or below PointUtilities.NullElev
                                        // produces an empty cell instead of a formatted number.
                                        if (data.Elevation > PointUtilities.NullElev)
                                            lsValues[lastRowIndex].Add(FormattingUtilities.ConvertElevationToCurrentAmbientSetting(data.Elevation).ToString());
                                        else
                                            lsValues[lastRowIndex].Add(string.Empty);
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_Description)
                                    {
                                        lsValues[lastRowIndex].Add(data.FullDescription);
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_Latitude)
                                    {
                                        try
                                        {
                                            // The second argument is true for latitude and false
                                            // for longitude. If formatting throws, an empty cell
                                            // is stored instead.
                                            lsValues[lastRowIndex].Add(FormattingUtilities.ConvertLatLongToCurrentPointSetting(data.Latitude, true));
                                        }
                                        catch
                                        {
                                            lsValues[lastRowIndex].Add(string.Empty);
                                        }
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_Longitude)
                                    {
                                        try
                                        {
                                            lsValues[lastRowIndex].Add(FormattingUtilities.ConvertLatLongToCurrentPointSetting(data.Longitude, false));
                                        }
                                        catch
                                        {
                                            lsValues[lastRowIndex].Add(string.Empty);
                                        }
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_RawDescription)
                                    {
                                        lsValues[lastRowIndex].Add(data.RawDescription);
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_GridEasting)
                                    {
                                        try
                                        {
                                            lsValues[lastRowIndex].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(data.GridEasting));
                                        }
                                        catch
                                        {
                                            lsValues[lastRowIndex].Add(string.Empty);
                                        }
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_GridNorthing)
                                    {
                                        try
                                        {
                                            lsValues[lastRowIndex].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(data.GridNorthing));
                                        }
                                        catch
                                        {
                                            lsValues[lastRowIndex].Add(string.Empty);
                                        }
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_PointGroup)
                                    {
                                        lsValues[lastRowIndex].Add(data.PointGroup);
                                    }
                                    else if (sCurColumn == LocalizedStrings.PointReport_Property_Alignment)
                                    {
                                        // Every row of this table shows the same alignment name,
                                        // since the table covers only one alignment.
                                        lsValues[lastRowIndex].Add(aln.Name); // Pure Value, Doesn't Need Conversion
                                    }
                                    else // UDP's
                                    {
                                        // The first UDP whose underscored name equals the column
                                        // key supplies the cell. If no UDP matches, this column
                                        // adds no cell.
                                        foreach(UserDefinedProperty udp in data.UDPs)
                                        {
                                            if (sCurColumn == udp.Name)
                                            {
                                                lsValues[lastRowIndex].Add(udp.Value);
                                                break;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                        // The bound is inclusive because lastRowIndex is an index, not a
                        // count.
                        for (int i = 0; i <= lastRowIndex; i++)
                        {
                            // Each filled row is written with right-aligned cells, in the same
                            // column order as the header row.
                            hrw.TrBegin();
                            foreach (string cellText in lsValues[i])
                            {
                                if (cellText == null) continue;
                                hrw.RenderTd(cellText, false, "right", null, null, null, null);
                            }
                            hrw.TrEnd();
                        }
                    }
                }
            }
            // The table is closed after the lock and transaction have been released. Nothing below
            // touches the drawing.
            hrw.TableEnd();
            hrw.RenderBr();
        }


        /// <summary>
        /// Runs on every keystroke and warns when the text is not a positive number. Empty text is
        /// let through, and so is text ending in "." so that "0." can be typed on the way to "0.5".
        /// </summary>
        private void txtTolerance_TextChanged(object sender, EventArgs e)
        {
            if (txtTolerance.Text.Trim() != string.Empty &&
                !txtTolerance.Text.EndsWith(".", StringComparison.Ordinal) &&
                !CalculationUtilities.IsPositiveNumber(txtTolerance.Text))
            {
                MessageBox.Show(LocalizedStrings.MsgForm_Err_PositveNumber, LocalizedStrings.MsgForm_Title, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Lets the user pick an alignment in the drawing and ticks each grid row whose Name cell
        /// equals its name. Rows ticked before stay ticked. Any exception, including a cancelled
        /// pick, is swallowed.
        /// </summary>
        private void btnSelectFromDrawing_Click(object sender, EventArgs e)
        {
            try
            {
                Alignment aln = AlignmentUtilities.SelectAlignment();
                // A null result, when no alignment was selected, leaves the grid unchanged.
                if (aln!= null)
                {
                    for (int i = 0; i < m_dgv.RowCount; i++)
                    {
                        DataGridViewRow dgvr = m_dgv.Rows[i];
                        if (dgvr.Cells[1].Value.ToString() == aln.Name)
                            dgvr.Cells[0].Value = true;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
