/*
 * Checks the report output path: a ReportSettings panel hosted on a throwaway dialog turns an HTML
 * report into the chosen file type, raises events for column edits that a later dialog of the same
 * name restores, and FormattingUtilities and CalculationUtilities format lengths, angles,
 * directions and bearings under the ambient settings of the drawing that Host.Open loads. OnPanel
 * shows its dialog modally, and the test's action runs from Host.OnForm once the dialog appears,
 * then closes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.Custom.Controls;
using Autodesk.Civil.Custom.Utilities;
using DocumentFormat.OpenXml.Packaging;
using UglyToad.PdfPig;
using Xunit;

namespace Tests
{
    public class ReportOutputTests
    {
        /// <summary>
        /// Puts a ReportSettings panel on a dialog, as the report dialogs do, and runs the action
        /// on it while the dialog shows; closing the dialog saves the panel's columns.
        /// </summary>
        static void OnPanel(string dialogName, Action<ReportSettings> setUp, Action<ReportSettings> action)
        {
            // The name matters: the restore test shows that a second dialog with the same name
            // gets back the columns saved when the first one closed.
            Form dialog = new Form { Name = dialogName };
            ReportSettings rs = new ReportSettings();
            dialog.Controls.Add(rs);
            // setUp runs before the dialog is shown, so the rows and event handlers are in place
            // before anything is edited.
            setUp(rs);
            rs.Parent = dialog;
            // The handler matches only this dialog, and closing it is what lets ShowDialog below
            // return.
            Host.OnForm(f => f == dialog, f => { action(rs); f.Close(); });
            dialog.ShowDialog();
        }

        static Button Button(ReportSettings rs, string name) => (Button)rs.Controls.Find(name, true)[0];

        [Theory]
        [InlineData("report.html")]
        [InlineData("report.txt")]
        [InlineData("report.xls")]
        [InlineData("report.pdf")]
        public void CreateWritesTheReportInTheChosenFileType(string file)
        {
            string path = Path.Combine(Host.Folder, file);
            File.Delete(path);
            Host.Open(Host.Empty, path);

            OnPanel("ReportOutputTests", rs => { }, rs =>
            {
                // The writer fills the panel's temporary HTML file, which the panel then converts
                // to the output type.
                HTMLReportWriter w = new HTMLReportWriter(rs.TempHTMLFile);
                w.HtmlBegin();
                w.RenderHeader("Points");
                w.BodyBegin();
                w.RenderH("Points", 1, "center");
                w.TableBegin("1", "100%");
                w.TrBegin();
                w.RenderTd("Number", true, "center");
                // This overload and the one with a single null below should give the same cells as
                // the short calls.
                w.RenderTd("Direction", true, "center", null, null, null, null);
                w.TrEnd();
                w.TrBegin();
                w.RenderTd("17", false, "right", null);
                w.RenderTd("N45°30'15\"E", false, "right");
                w.TrEnd();
                w.TableEnd();
                w.BodyEnd();
                w.HtmlEnd();
                // The path given to Host.Open answers the open button, and its extension picks the
                // format that GenerateReport writes.
                Button(rs, "btnOpen").PerformClick();
                rs.GenerateReport();
            });

            // The degree sign and quotes must come through in every format, and each row's cells
            // must stay in order.
            Assert.Contains("17\tN45°30'15\"E", Text(path));
            Assert.Contains("Number\tDirection", Text(path));
        }

        /// <summary>The report's rows as the file type holds them, cells tab-separated.</summary>
        static string Text(string path)
        {
            // Each branch flattens one format to tab-separated rows so that the same assertions
            // hold for all four.
            switch (Path.GetExtension(path))
            {
                case ".xls":
                    using (SpreadsheetDocument book = SpreadsheetDocument.Open(path, false))
                    {
                        // Only the first worksheet is read, with each row's cell texts joined by
                        // tabs.
                        var rows = book.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>();
                        return string.Join("\n", rows.Select(r => string.Join("\t", r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.InnerText))));
                    }
                case ".pdf":
                    using (PdfDocument pdf = PdfDocument.Open(path))
                    {
                        // The PDF lays the tab out as two spaces.
                        return string.Join("\n", pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text)).Replace("\n", "\t");
                    }
                case ".html":
                    // A closing th or td tag plus any whitespace becomes a tab, then the remaining
                    // tags are stripped and entities decoded, so "<td>17</td> <td>N45…" gives
                    // "17\tN45…".
                    return WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(File.ReadAllText(path), @"</t[hd]>\s*", "\t"), "<[^>]+>", ""));
                default:
                    return File.ReadAllText(path);
            }
        }

        [Fact]
        public void ColumnsRenamedMovedAndUntickedAreSentAndComeBackInTheNextDialog()
        {
            // A fresh name keeps columns saved by earlier runs out of this dialog.
            string dialog = "ReportOutputTests" + Guid.NewGuid().ToString("N");
            Host.Open(Host.Empty);
            List<string> events = new List<string>();
            Action<ReportSettings> rows = rs =>
            {
                // Arguments are the column name, the header and whether it is shown; the grid's
                // columns are tick, name and header.
                rs.AddPropertyRow("Point_Number", "Number", true);
                rs.AddPropertyRow("Northing", "Northing", true);
                rs.AddPropertyRow("Easting", "Easting", true);
            };

            OnPanel(dialog, rs =>
            {
                rows(rs);
                rs.ColumnEvent += (s, e) => events.Add("column " + e.ColumnName + " " + e.ColumnHeader + " " + e.ColumnDisplayed);
                rs.RowEvent += (s, e) => events.Add("row " + e.ColumnName + " " + e.NewDisplayIndex);
            }, rs =>
            {
                // Each edit is made on the current cell, the way a user's edit would be.
                rs.Dgv.CurrentCell = rs.Dgv[2, 0];
                rs.Dgv[2, 0].Value = "No.";
                rs.Dgv.CurrentCell = rs.Dgv[0, 1];
                rs.Dgv[0, 1].Value = false;
                // Only the first row is selected before the move, so btnMoveDown moves
                // Point_Number alone.
                rs.Dgv.ClearSelection();
                rs.Dgv.Rows[0].Selected = true;
                rs.Dgv.CurrentCell = rs.Dgv[1, 0];
                Button(rs, "btnMoveDown").PerformClick();
            });

            // One event per edit, in order: the rename, the untick, then the move to display index
            // 1.
            Assert.Equal(new[] { "column Point_Number No. True", "column Northing Northing False", "row Point_Number 1" }, events);

            string[] restored = null;
            OnPanel(dialog, rows, rs => restored = rs.Dgv.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[0].Value + ";" + r.Cells[1].Value + ";" + r.Cells[2].Value).ToArray());
            // Moving Point_Number down lifts Northing to the top, still unticked, and the renamed
            // header "No." survives; the name column shows "Point Number".
            Assert.Equal(new[] { "False;Northing;Northing", "True;Point Number;No.", "True;Easting;Easting" }, restored);
        }

        static string Drawing(string settings) => "<Drawing><AmbientSettings>" + settings + "</AmbientSettings></Drawing>";

        // Precision, rounding and sign of lengths, for each of two drawings.
        [Theory]
        [InlineData("", "1234.5679", "12.346", "-0.500")]
        [InlineData("<Coordinate Precision='2' Rounding='Truncate' /><Elevation Precision='1' Rounding='Up' /><Distance Precision='0' Sign='Always' />",
            "1234.56", "12.4", "-1")]
        public void LengthsFollowTheAmbientSettings(string settings, string coordinate, string elevation, string distance)
        {
            // With no settings the defaults apply: 4 decimals for coordinates, 3 for elevations
            // and distances; the second row truncates to 2, rounds up to 1 and gives "-1" at
            // precision 0 with the sign always shown.
            Host.Open(Drawing(settings));

            Assert.Equal(coordinate, FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(1234.56789));
            Assert.Equal(elevation, FormattingUtilities.ConvertElevationToCurrentAmbientSetting(12.3456));
            Assert.Equal(distance, FormattingUtilities.ConvertDistanceToCurrentAmbientSetting(-0.5));
        }

        // An angle of 45.5042 degrees and the direction of the same azimuth.
        [Theory]
        [InlineData("", "45°30'15\"", "N45°30'15\"E")]
        [InlineData("<Angle Format='Decimal' Precision='2' /><Direction Format='DegreeMinuteSecondSpaced' Precision='2' Direction='LongNameSpaced' Capitalization='Title' />",
            "45.50°", "North 45° 30' East")]
        [InlineData("<Angle Unit='Grad' Precision='3' /><Direction MeasurementType='SouthAzimuth' Precision='0' />", "50.560", "226°")]
        public void AnglesAndDirectionsFollowTheAmbientSettings(string settings, string angle, string direction)
        {
            Host.Open(Drawing(settings));
            AeccSettingsAmbient ambient = C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings;
            AeccSettingsAngle a = ambient.AngleSettings;
            AeccSettingsDirection d = ambient.DirectionSettings;
            // 45.5042° is 45°30'15.1", which shows as 45°30'15"; in grads it is 50.5602, and as a
            // south azimuth 225.5042, rounding to 226°.
            double radians = 45.5042 * Math.PI / 180;

            Assert.Equal(angle, FormattingUtilities.FormatAngle(radians, a.Unit.Value, a.Precision.Value, a.Rounding.Value, a.Format.Value, a.Sign.Value));
            Assert.Equal(direction, FormattingUtilities.FormatDirection(radians, d.Unit.Value, d.Precision.Value, d.Rounding.Value, d.Format.Value,
                d.Direction.Value, d.Capitalization.Value, d.Sign.Value, d.MeasurementType.Value, d.BearingQuadrant.Value));
        }

        // A bearing is measured from north or south toward east or west.
        [Theory]
        [InlineData(1, 2, "N26°33'54\"E")]
        [InlineData(1, -2, "S26°33'54\"E")]
        [InlineData(-1, -2, "S26°33'54\"W")]
        [InlineData(-1, 2, "N26°33'54\"W")]
        public void BearingQuadrants(double east, double north, string bearing)
        {
            Host.Open(Host.Empty);
            AeccSettingsDirection d = C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.DirectionSettings;

            // North goes before east here; atan(1/2) is 26.565°, or 26°33'54", and the signs of
            // east and north choose the quadrant letters.
            Assert.Equal(bearing, FormattingUtilities.FormatDirection(CalculationUtilities.CalcBearingRad(0, 0, north, east), d.Unit.Value, d.Precision.Value,
                d.Rounding.Value, d.Format.Value, d.Direction.Value, d.Capitalization.Value, d.Sign.Value, d.MeasurementType.Value, d.BearingQuadrant.Value));
        }

        [Fact]
        public void IsPositiveNumberRefusesWhatIsNoNumberOrBelowZero()
        {
            // Zero counts as accepted, while a negative value, text that is not a number and an
            // empty string are refused.
            Assert.True(CalculationUtilities.IsPositiveNumber("0"));
            Assert.True(CalculationUtilities.IsPositiveNumber("2.5"));
            Assert.False(CalculationUtilities.IsPositiveNumber("-0.1"));
            Assert.False(CalculationUtilities.IsPositiveNumber("abc"));
            Assert.False(CalculationUtilities.IsPositiveNumber(""));
        }
    }
}
