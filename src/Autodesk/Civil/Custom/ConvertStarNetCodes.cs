/*
 * Converts a table of StarNet DAT rows into a table of FBK rows, where each FBK row is an object
 * array as wide as the DAT table. The constructor sizes the FBK table and writes the UNITS and
 * SCALE FACTOR header rows. It then walks the DAT rows in order and hands each one, by its
 * first-cell code, to a Convert_ method. The converters share mutable state: the current station,
 * backsight, station descriptor and instrument and target heights. So the call order matters: TB
 * prepares what T uses, each T advances the state for the next T or TE, and A and M set it for
 * their own rows. SS rows are never converted by the main loop; Convert_SS scans the whole table
 * after each M, T and TE and records what it emits, so no sideshot appears twice.
 */
using System.Collections.Generic;
using System.Data;

namespace Autodesk.Civil.Custom
{
    /// <summary>
    /// The whole conversion runs inside the constructor, so FBKDataTable holds the finished result
    /// as soon as an instance exists.
    /// </summary>
    public class ConvertStarNetCodes
    {
        // properties ---------------------------------------------------------------
        internal int DATRowIndexCurrent { get; set; }
        /// <summary>
        /// Output table whose columns are unnamed; it gets as many columns as the DAT table, so
        /// every row array built here fits it exactly.
        /// </summary>
        internal DataTable FBKDataTable { get; set; }
        /// <summary>
        /// Input rows: cell 0 holds the record code and cell 1 the station names, joined by dashes
        /// where a row names several.
        /// </summary>
        internal DataTable DATDataTable { get; set; }
        /// <summary>
        /// The DAT row being converted; the converters also reach its neighbours through
        /// DATRowIndexCurrent.
        /// </summary>
        internal DataRow RowCurrentDAT { get; set; }
        /// <summary>
        /// The FBK row most recently added by AddRow.
        /// </summary>
        internal DataRow RowCurrentFBK { get; set; }
        /// <summary>
        /// Occupied station of the setup being written; Convert_SS matches sideshot rows against it
        /// and BacksightCurrent.
        /// </summary>
        internal string StationCurrent { get; set; }
        internal string BacksightCurrent { get; set; }
        /// <summary>
        /// Descriptor taken from a TB or T row and written into the next traverse STN row.
        /// </summary>
        internal string StationDescriptorCurrent { get; set; }
        internal List<string> FBKRowContents { get; set; }
        /// <summary>
        /// DAT SS rows already emitted, checked by Convert_SS so that each is written at most once.
        /// </summary>
        internal List<DataRow> SideshotRowsConverted { get; set; }
        /// <summary>
        /// The heights are kept as text and replaced by the two halves of a DAT cell written as
        /// "hi/ht".
        /// </summary>
        internal string HeightInstrument { get; set; }
        internal string HeightTarget { get; set; }
        internal StarNetAdjustmentType AdjustmentType { get; set; }
        internal StarNetCoordinateOrder CoordinateOrder { get; set; }
        internal StarNetAngleDataStationOrder AngleDataStationOrder { get; set; }
        internal StarNetDistVertDataType DistVertDataType { get; set; }
        internal StarNetLinearUnit LinearUnit { get; set; }
        internal StarNetAngularUnit AngularUnit { get; set; }
        /// <summary>
        /// Written verbatim into the SCALE FACTOR header row.
        /// </summary>
        internal string ScaleFactor { get; set; }

        // constructs DataTable -----------------------------------------------------
        internal ConvertStarNetCodes(DataTable _DATDataTable, StarNetAdjustmentType adjustmentType,
            StarNetCoordinateOrder coordinateOrder, StarNetAngleDataStationOrder angleDataStationOrder, StarNetDistVertDataType distVertDataType, StarNetLinearUnit linearUnit,
            StarNetAngularUnit angularUnit, string scaleFactor)
        {
            FBKDataTable = new DataTable("FBK");
            DATDataTable = _DATDataTable;
            FBKRowContents = new List<string>();
            SideshotRowsConverted = new List<DataRow>();
            AdjustmentType = adjustmentType;
            CoordinateOrder = coordinateOrder;
            AngleDataStationOrder = angleDataStationOrder;
            DistVertDataType = distVertDataType;
            LinearUnit = linearUnit;
            AngularUnit = angularUnit;
            ScaleFactor = scaleFactor;
            // Zero defaults give the STN and PRISM rows a value before any height cell has been
            // found.
            HeightInstrument = "0";
            HeightTarget = "0";

            // ItemArray cannot be given more values than the table has columns, so the FBK table
            // is widened to match the DAT width.
            while (FBKDataTable.Columns.Count < DATDataTable.Columns.Count)
            {
                _ = FBKDataTable.Columns.Add();
            }

            // The header rows are added before any converted row, so they always lead the output.
            SetFBKUnits();
            SetScaleFactor();

            foreach (DataRow row in DATDataTable.Rows)
            {
                RowCurrentDAT = row;
                // The index lets converters read the rows just before and after the current one.
                DATRowIndexCurrent = DATDataTable.Rows.IndexOf(RowCurrentDAT);
                // Rows whose code cell is blank are skipped; a DBNull cell also gives an empty
                // string here.
                if (RowCurrentDAT[0].ToString().Trim() != "")
                {
                    ConvertRow();
                }
            }
        }

        // methods ------------------------------------------------------------------
        private void ConvertRow()
        {
            // The code is matched exactly as stored, untrimmed and case-sensitive.
            switch (RowCurrentDAT[0].ToString())
            {
                case "#": Convert_Comment();
                    break;
                case "A": Convert_A();
                    break;
                case "C": Convert_C();
                    break;
                case "D": Convert_D();
                    break;
                case "M": Convert_M();
                    break;
                case "P": Convert_P();
                    break;
                case "TB": Convert_TB();
                    break;
                case "T": Convert_T();
                    break;
                case "TE": Convert_TE();
                    break;
                // A V row produces nothing by itself; Convert_D reads the V row that follows it.
                case "V": Convert_V();
                    break;
                // SS rows are skipped here because Convert_SS pulls them in after each traverse
                // and measurement setup; an SS row is never converted on its own.
                case "SS":
                    break;
                // An unknown code becomes an FBK comment row, so the output still records that the
                // line was there.
                default:
                    object[] rowArray = new object[DATDataTable.Columns.Count];
                    rowArray[0] = "!";
                    rowArray[1] = "DAT data code " + RowCurrentDAT[0] + " is unsupported";
                    AddRow(rowArray);
                    break;
            }
        }

        /// <summary>
        /// Turns a # row into an FBK "!" comment row, copying cells 1 onward unchanged.
        /// </summary>
        private void Convert_Comment()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "!";
            for (int indexCell = 1; indexCell <= DATDataTable.Columns.Count - 1; indexCell++)
            {
                if (RowCurrentDAT[indexCell] == null)
                {
                    break;
                }
                else
                {
                    rowArray[indexCell] = RowCurrentDAT[indexCell];
                }
            }

            AddRow(rowArray);
        }

        /// <summary>
        /// Angle setup: writes STN, PRISM in 3D, and BS rows. The angle value itself is written
        /// later by Convert_D, which reads cell 2 of the row before it. For "1-2" with FromAtTo,
        /// the station is 1 and the backsight is 2; with any other order they swap.
        /// </summary>
        private void Convert_A()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            string[] angleStations = SplitAngleDataStationOrder(RowCurrentDAT[1].ToString());

            if (AngleDataStationOrder == StarNetAngleDataStationOrder.FromAtTo)
            {
                StationCurrent = angleStations[0];
                BacksightCurrent = angleStations[1];
            }
            else
            {
                StationCurrent = angleStations[1];
                BacksightCurrent = angleStations[0];
            }
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                // The heights come from the next DAT row, not this one; an A row that is the last
                // row keeps the current heights.
                _ = SetInstrumentAndTargetHeight(DATRowIndexCurrent + 1 < DATDataTable.Rows.Count ? DATDataTable.Rows[DATRowIndexCurrent + 1] : null);
            }

            // In 3D, cell 2 carries the instrument height next to the station name.
            rowArray[0] = "STN";
            rowArray[1] = StationCurrent;
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                rowArray[2] = HeightInstrument;
            }

            AddRow(rowArray);
            AddPrismHeightRow();
            //
            rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "BS";
            rowArray[1] = BacksightCurrent;
            AddRow(rowArray);
        }

        /// <summary>
        /// Coordinate row: NE in 2D, or NEZ in 3D with the elevation from DAT cell 4.
        /// </summary>
        private void Convert_C()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                rowArray[0] = "NEZ";
            }
            else
            {
                rowArray[0] = "NE";
            }

            rowArray[1] = RowCurrentDAT[1];
            // When the DAT order is not NorthEast, cells 2 and 3 are swapped so the output uses
            // the NorthEast layout.
            if (CoordinateOrder == StarNetCoordinateOrder.NorthEast)
            {
                rowArray[2] = RowCurrentDAT[2];
                rowArray[3] = RowCurrentDAT[3];
            }
            else
            {
                rowArray[2] = RowCurrentDAT[3];
                rowArray[3] = RowCurrentDAT[2];
            }

            // The descriptor goes in the first cell after the coordinates: 4 in 2D, or 5 in 3D
            // after the elevation.
            int indexDescriptor;
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                rowArray[4] = RowCurrentDAT[4];
                indexDescriptor = 5;
            }
            else
            {
                indexDescriptor = 4;
            }

            rowArray[indexDescriptor] = FindDescriptor(RowCurrentDAT);
            AddRow(rowArray);
        }

        /// <summary>
        /// Distance row: the foresight is the second station name, so "1-2" gives 2. The horizontal
        /// angle comes from cell 2 of the preceding DAT row, normally the A row. This means a D row
        /// needs a row before it.
        /// </summary>
        private void Convert_D()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            string[] stations = SplitAngleDataStationOrder(RowCurrentDAT[1].ToString());
            rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = GetFBKAngleDistanceCode();
            rowArray[1] = stations[1];
            rowArray[2] = ConvertDATAngleToFBKAngle(DATDataTable.Rows[DATRowIndexCurrent - 1][2].ToString());
            rowArray[3] = RowCurrentDAT[2];
            int indexDescriptor = 4;
            // Only a following V row supplies the vertical value; a D row that is the last DAT row
            // has none.
            if (DATRowIndexCurrent + 1 < DATDataTable.Rows.Count && DATDataTable.Rows[DATRowIndexCurrent + 1][0].ToString() == "V") // this is Zenith Angle or Vertical Distance
            {
                // Without a following V row, indexDescriptor stays 4 and no vertical value is
                // written, even in 3D.
                rowArray[4] = GetZenithAngleOrVertDist(DATDataTable.Rows[DATRowIndexCurrent + 1][2].ToString(), out indexDescriptor);
            }

            rowArray[indexDescriptor] = FindDescriptor(RowCurrentDAT);
            AddRow(rowArray);
        }

        /// <summary>
        /// Full measurement row naming three stations. It writes its own STN, PRISM and BS rows,
        /// then one angle/distance row to the third station, then the sideshots of that setup.
        /// Unlike Convert_A, it reads the heights from this same row.
        /// </summary>
        private void Convert_M()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            string[] angleStations = SplitAngleDataStationOrder(RowCurrentDAT[1].ToString());
            if (AngleDataStationOrder == StarNetAngleDataStationOrder.FromAtTo)
            {
                StationCurrent = angleStations[0];
                BacksightCurrent = angleStations[1];
            }
            else
            {
                StationCurrent = angleStations[1];
                BacksightCurrent = angleStations[0];
            }
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                _ = SetInstrumentAndTargetHeight(RowCurrentDAT);
            }

            rowArray[0] = "STN";
            rowArray[1] = StationCurrent;
            int indexDescriptor = 2;
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                rowArray[2] = HeightInstrument;
                indexDescriptor = 3;
            }

            AddRow(rowArray);
            AddPrismHeightRow();
            //
            rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "BS";
            rowArray[1] = BacksightCurrent;
            AddRow(rowArray);
            //
            rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = GetFBKAngleDistanceCode();
            // The third station name is the foresight, so an M row must name three stations.
            rowArray[1] = angleStations[2];
            rowArray[2] = ConvertDATAngleToFBKAngle(RowCurrentDAT[2].ToString());
            rowArray[3] = RowCurrentDAT[3];
            // This call also sets indexDescriptor to 5 in 3D or 4 in 2D; in 2D the descriptor then
            // takes cell 4, whose value is null.
            rowArray[4] = GetZenithAngleOrVertDist(RowCurrentDAT[4].ToString(), out indexDescriptor);
            rowArray[indexDescriptor] = FindDescriptor(RowCurrentDAT);
            AddRow(rowArray);
            // The sideshots are emitted while StationCurrent and BacksightCurrent still describe
            // this setup.
            Convert_SS();
        }

        /// <summary>
        /// Position row: latitude and longitude go through the same dash-to-dot angle conversion as
        /// measured angles.
        /// </summary>
        private void Convert_P()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "LAT LONG";
            rowArray[1] = RowCurrentDAT[1];
            rowArray[2] = ConvertDATAngleToFBKAngle(RowCurrentDAT[2].ToString());
            rowArray[3] = ConvertDATAngleToFBKAngle(RowCurrentDAT[3].ToString());
            int indexDescriptor;
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                rowArray[4] = "0"; // Elevation currently unsupported
                indexDescriptor = 5;
            }
            else
            {
                indexDescriptor = 4;
            }

            rowArray[indexDescriptor] = FindDescriptor(RowCurrentDAT);
            AddRow(rowArray);
            // In 3D the real elevation, DAT cell 4, is given in a separate MOD ELEV row for the
            // same point.
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                rowArray = new object[DATDataTable.Columns.Count];
                rowArray[0] = "MOD ELEV";
                rowArray[1] = RowCurrentDAT[1];
                rowArray[2] = RowCurrentDAT[4];
                AddRow(rowArray);
            }
        }

        private void Convert_SS()
        {
            // The whole DAT table is scanned on every call, so every SS row whose stations match
            // the current setup is emitted under it, wherever it sits in the file; a setup measured
            // on several M rows gets its sideshots once, under the first.
            foreach (DataRow row in DATDataTable.Rows)
            {
                if (row[0].ToString() == "SS" && !SideshotRowsConverted.Contains(row))
                {
                    // Each SS row names at least three stations, joined by dashes; the third is
                    // the sideshot point.
                    string[] angleStations = SplitAngleDataStationOrder(row[1].ToString());
                    // The stations are read as Convert_M and Convert_A read them: FromAtTo names the
                    // occupied station first, AtFromTo the backsight first.
                    if (angleStations[0] == StationCurrent && angleStations[1] == BacksightCurrent && AngleDataStationOrder == StarNetAngleDataStationOrder.FromAtTo || angleStations[0] == BacksightCurrent && angleStations[1] == StationCurrent && AngleDataStationOrder == StarNetAngleDataStationOrder.AtFromTo)
                    {
                        if (AdjustmentType == StarNetAdjustmentType.ThreeD)
                        {
                            // An SS row may carry its own "hi/ht" cell. A new PRISM row is written
                            // only then, and the new heights stay in effect for later rows.
                            if (SetInstrumentAndTargetHeight(row))
                            {
                                AddPrismHeightRow();
                            }
                        }

                        object[] rowArray = new object[DATDataTable.Columns.Count];
                        rowArray[0] = GetFBKAngleDistanceCode();
                        rowArray[1] = angleStations[2];
                        rowArray[2] = ConvertDATAngleToFBKAngle(row[2].ToString());
                        rowArray[3] = row[3];
                        int indexDescriptor;
                        // In 3D the descriptor lands in cell 5 after the vertical value; in 2D it
                        // lands in cell 4.
                        rowArray[4] = GetZenithAngleOrVertDist(row[4].ToString(), out indexDescriptor);
                        rowArray[indexDescriptor] = FindDescriptor(row);
                        AddRow(rowArray);
                        SideshotRowsConverted.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// Traverse start: writes nothing. It looks ahead to the first T row to get the first
        /// occupied station and, in 3D, its heights. The TB station becomes the backsight, and its
        /// descriptor is kept for the first STN row. If no T follows, StationCurrent keeps its
        /// earlier value.
        /// </summary>
        private void Convert_TB()
        {
            for (int index = DATRowIndexCurrent + 1; index <= DATDataTable.Rows.Count - 1; index++)
            {
                if (DATDataTable.Rows[index][0].ToString() == "T")
                {
                    StationCurrent = DATDataTable.Rows[index][1].ToString();
                    if (AdjustmentType == StarNetAdjustmentType.ThreeD)
                    {
                        _ = SetInstrumentAndTargetHeight(DATDataTable.Rows[index]);
                    }

                    break;
                }
            }

            StationDescriptorCurrent = FindDescriptor(RowCurrentDAT);
            BacksightCurrent = RowCurrentDAT[1].ToString();
        }

        /// <summary>
        /// Traverse step. For TB A, T B, T C, TE D: TB sets station B and backsight A. This T B
        /// writes STN B, BS A and a shot to C, then moves to station C with backsight B. T C does
        /// the same to D, and TE writes STN D, BS C.
        /// </summary>
        private void Convert_T()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "STN";
            rowArray[1] = StationCurrent;
            int indexDescriptor = 2;
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                rowArray[2] = HeightInstrument;
                indexDescriptor = 3;
            }

            rowArray[indexDescriptor] = StationDescriptorCurrent;
            AddRow(rowArray);
            AddPrismHeightRow();
            //
            rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "BS";
            rowArray[1] = BacksightCurrent;
            AddRow(rowArray);
            //
            rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = GetFBKAngleDistanceCode();
            DataRow rowNext = null;
            // The foresight is the next T or TE row; if neither follows, rowNext stays null and
            // the foresight and its descriptor are left empty.
            for (int index = DATRowIndexCurrent + 1; index <= DATDataTable.Rows.Count - 1; index++)
            {
                if (DATDataTable.Rows[index][0].ToString() == "T" || DATDataTable.Rows[index][0].ToString() == "TE")
                {
                    rowNext = DATDataTable.Rows[index];
                    rowArray[1] = rowNext[1].ToString();
                    break;
                }
            }

            // The angle, distance and vertical value come from this T row; only the foresight name
            // and its descriptor come from the next row.
            rowArray[2] = ConvertDATAngleToFBKAngle(RowCurrentDAT[2].ToString());
            rowArray[3] = RowCurrentDAT[3];
            rowArray[4] = GetZenithAngleOrVertDist(RowCurrentDAT[4].ToString(), out indexDescriptor);
            rowArray[indexDescriptor] = FindDescriptor(rowNext);
            AddRow(rowArray);
            // Sideshots are emitted before the state advances, so they are matched against this
            // setup.
            Convert_SS();
            // A null rowNext leaves the heights unchanged, because SetInstrumentAndTargetHeight
            // returns false for it.
            _ = SetInstrumentAndTargetHeight(rowNext);
            // With no following T or TE row, cell 1 is null and StationCurrent becomes null.
            StationCurrent = rowArray[1]?.ToString();
            StationDescriptorCurrent = FindDescriptor(rowNext);
            BacksightCurrent = RowCurrentDAT[1].ToString();
        }

        /// <summary>
        /// Traverse end: the final STN row carries the station descriptor in cell 2 and no
        /// instrument height or PRISM row. A BS row and a comment naming the end station follow,
        /// then any sideshots taken from the final station.
        /// </summary>
        private void Convert_TE()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "STN";
            rowArray[1] = StationCurrent;
            rowArray[2] = StationDescriptorCurrent;
            AddRow(rowArray);
            //
            rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "BS";
            rowArray[1] = BacksightCurrent;
            AddRow(rowArray);
            //
            rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "!";
            rowArray[1] = "Traverse ended at";
            rowArray[2] = RowCurrentDAT[1];
            AddRow(rowArray);
            Convert_SS();
        }

        private void Convert_V()
        {
        }

        /// <summary>
        /// Every converter adds its output through here, so FBK rows appear in the order the calls
        /// are made.
        /// </summary>
        private void AddRow(object[] rowArray)
        {
            RowCurrentFBK = FBKDataTable.NewRow();
            RowCurrentFBK.ItemArray = rowArray;
            FBKDataTable.Rows.Add(RowCurrentFBK);
        }

        /// <summary>
        /// Units header: US foot or international foot where chosen, meters for any other linear
        /// unit; GONS where chosen, DMS for any other angular unit.
        /// </summary>
        private void SetFBKUnits()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "UNITS";
            switch (LinearUnit)
            {
                case StarNetLinearUnit.FeetUS:
                    rowArray[1] = "USFOOT";
                    break;
                case StarNetLinearUnit.FeetInt:
                    rowArray[1] = "FOOT";
                    break;
                default:
                    rowArray[1] = "METER";
                    break;
            }

            rowArray[2] = AngularUnit == StarNetAngularUnit.GONS ? "GONS" : "DMS";
            AddRow(rowArray);
        }

        private void SetScaleFactor()
        {
            object[] rowArray = new object[DATDataTable.Columns.Count];
            rowArray[0] = "SCALE FACTOR";
            rowArray[1] = ScaleFactor;
            AddRow(rowArray);
        }

        /// <summary>
        /// In 3D the code says whether cell 4 holds a zenith angle ("AD VA") or a vertical
        /// difference ("AD VD"); 2D rows carry neither ("AD"). It must agree with
        /// GetZenithAngleOrVertDist.
        /// </summary>
        private string GetFBKAngleDistanceCode()
        {
            string returnCode;
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                if (DistVertDataType == StarNetDistVertDataType.SlopeDistZenith)
                {
                    returnCode = "AD VA";
                }
                else
                {
                    returnCode = "AD VD";
                }
            }
            else
            {
                returnCode = "AD";
            }

            return returnCode;
        }

        /// <summary>
        /// Returns the value for cell 4 and, through index, where the descriptor goes. In 3D a
        /// zenith is converted like any angle and a vertical difference passes unchanged, with the
        /// descriptor at 5. In 2D the value is null and the descriptor goes at 4.
        /// </summary>
        private string GetZenithAngleOrVertDist(string cellValue, out int index)
        {
            const int indexWithVertDataType = 5;
            const int indexNo3DVertDataType = 4;
            string valueZAorVD;
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                if (DistVertDataType == StarNetDistVertDataType.SlopeDistZenith)
                {
                    valueZAorVD = ConvertDATAngleToFBKAngle(cellValue);
                }
                else
                {
                    valueZAorVD = cellValue;
                }

                index = indexWithVertDataType;
            }
            else
            {
                valueZAorVD = null;
                index = indexNo3DVertDataType;
            }

            return valueZAorVD;
        }

        private string FindDescriptor(DataRow row)
        {
            string returnStr;
            string descriptor = null;
            // The descriptor is read from the row's last filled cell, since a line's description sits
            // in the last column of the table as it was when the line was read. It is only kept when
            // it starts with a single or double quote, which is dropped; otherwise, or for no row,
            // null is returned.
            object lastCell = row == null ? null : System.Array.FindLast(row.ItemArray, cell => cell != System.DBNull.Value);
            if (lastCell != null)
            {
                returnStr = lastCell.ToString();
                if (returnStr.StartsWith("'", System.StringComparison.Ordinal) || returnStr.StartsWith("\"", System.StringComparison.Ordinal))
                {
                    // For example, a last cell of 'iron pin gives iron pin, while a last cell of
                    // iron pin with no leading quote gives null.
                    descriptor = returnStr.Substring(1);
                }
            }

            return descriptor;
        }

        /// <summary>
        /// For example, "45-30-15.5" splits at the first dash into "45" and "-30-15.5". The tail
        /// loses its dashes and dots, giving "45.30155". A value with no dash, such as "123.4", is
        /// returned unchanged.
        /// </summary>
        private string ConvertDATAngleToFBKAngle(string DATAngle)
        {
            // Converts theta from DAT file to theta that would be read  by StarNet FBK
            string returnAngle, angleStr, theta1, theta2;
            bool isNegative = false;
            // The sign is removed before searching for a dash, so that a negative angle's leading
            // dash is not taken as the degree separator. "-10-05-00" becomes "-10.0500".
            if (DATAngle.StartsWith("-", System.StringComparison.Ordinal))
            {
                angleStr = DATAngle.Substring(1);
                isNegative = true;
            }
            else
            {
                angleStr = DATAngle;
            }

            if (angleStr.Contains("-"))
            {
                int DashOrdinal = angleStr.IndexOf("-", System.StringComparison.Ordinal);
                theta1 = angleStr.Substring(0, DashOrdinal);
                theta2 = angleStr.Substring(DashOrdinal);
                theta2 = theta2.Replace("-", "");
                theta2 = theta2.Replace(".", "");
                returnAngle = theta1 + "." + theta2;
            }
            else
            {
                returnAngle = angleStr;
            }

            return isNegative ? ("-" + returnAngle) : returnAngle;
        }

        /// <summary>
        /// Looks for the first cell containing "/" and splits it: "5.2/6.0" sets the instrument
        /// height to 5.2 and the target height to 6.0. It returns whether a pair was found; on a
        /// null row or no match, the previous heights are kept.
        /// </summary>
        private bool SetInstrumentAndTargetHeight(DataRow row)
        {
            bool isSet = false;
            char[] splitchar = new[] { '/' };
            if (row == null)
            {
                return false;
            }

            // The last column is never searched, and that is where FindDescriptor usually finds a
            // row's description.
            for (int indexCell = 0; indexCell <= DATDataTable.Columns.Count - 2; indexCell++)
            {
                if (row[indexCell].ToString().Contains("/"))
                {
                    string[] instTargHgts = row[indexCell].ToString().Split(splitchar);
                    HeightInstrument = instTargHgts[0];
                    HeightTarget = instTargHgts[1];
                    isSet = true;
                    break;
                }
            }

            return isSet;
        }

        /// <summary>
        /// In 3D, writes the current target height as a PRISM row after a setup; in 2D it adds
        /// nothing.
        /// </summary>
        private void AddPrismHeightRow()
        {
            if (AdjustmentType == StarNetAdjustmentType.ThreeD)
            {
                object[] rowArray = new object[DATDataTable.Columns.Count];
                rowArray[0] = "PRISM";
                rowArray[1] = HeightTarget;
                AddRow(rowArray);
            }
        }

        /// <summary>
        /// Splits a dash-joined station list and drops empty parts: "1-2-3" gives three names, and
        /// "1--2" gives two. Callers index the result directly, so a row with too few names throws.
        /// </summary>
        private string[] SplitAngleDataStationOrder(string angleDataStationOrder)
        {
            char[] splitchar = new[] { '-' };
            return angleDataStationOrder.Split(splitchar, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
