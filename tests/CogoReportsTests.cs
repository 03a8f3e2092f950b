/*
 * Tests the COGO point report and the radial and consecutive stakeout report by driving their
 * dialogs in the test host. Each test opens the shared drawing with the command-line answers it
 * needs, registers handlers that fill in a dialog when it shows, runs the command and then reads
 * the HTML report or a message. The handlers are registered before Host.Command, which is where
 * the dialog appears. Report files are deleted first, so a missing file means the command wrote
 * none.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Civil.Custom;
using Autodesk.Civil.Custom.Controls;
using Autodesk.Civil.Custom.Utilities;
using Xunit;

namespace Tests
{
    public class CogoReportsTests
    {
        // Point 1 is the occupied point and 2 its backsight, due north. From 1, points 3, 4 and 5
        // lie 100 east, south and west, 7 lies 50 away (30 east, 40 north); 6 has no elevation.
        const string Drawing =
            "<Drawing>" +
            "<CogoPoint Handle='A1' PointNumber='1' Easting='1000' Northing='1000' Elevation='100' RawDescription='CP' Latitude='45.5' Longitude='-122.25' GridNorthing='5000.5' GridEasting='2000.25' />" +
            "<CogoPoint Handle='A2' PointNumber='2' Easting='1000' Northing='1100' Elevation='101' RawDescription='CP' />" +
            "<CogoPoint Handle='A3' PointNumber='3' Easting='1100' Northing='1000' Elevation='102' RawDescription='IP' UserDefinedProperties='Owner=City;Status=Found' />" +
            "<CogoPoint Handle='A4' PointNumber='4' Easting='1000' Northing='900' Elevation='98' RawDescription='IP' />" +
            "<CogoPoint Handle='A5' PointNumber='5' Easting='900' Northing='1000' Elevation='100' RawDescription='IP' />" +
            "<CogoPoint Handle='A6' PointNumber='6' PointName='TREE1' Easting='1100' Northing='1100' RawDescription='TREE' />" +
            "<CogoPoint Handle='A7' PointNumber='7' Easting='1030' Northing='1040' Elevation='105' RawDescription='IP' />" +
            "<PointGroup Name='Control' IncludeNumbers='1-2' />" +
            "<PointGroup Name='Topo' Description='Topography' IncludeNumbers='3-5,7' />" +
            "<UserDefinedPropertyClassification Name='Survey' Properties='Owner,Status' />" +
            "</Drawing>";

        /// <summary>
        /// Searches child controls at every depth and takes the first match; an unknown name finds
        /// an empty array, so indexing it throws IndexOutOfRangeException rather than giving null.
        /// </summary>
        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        static void Click(Form form, string name) => ((Button)Find(form, name)).PerformClick();

        /// <summary>
        /// Ticks the report columns of those properties in the dialog's report settings, and only
        /// them (the dialog keeps the last choice in the profile).
        /// </summary>
        static void Columns(Form form, params string[] properties)
        {
            // The settings control is looked up as reportSettings and, failing that, as m_rs.
            // Column 0 holds the tick and column 1 the property name, so every row whose name is
            // not passed is unticked.
            foreach (DataGridViewRow row in ((ReportSettings)(form.Controls.Find("reportSettings", true).FirstOrDefault() ?? Find(form, "m_rs"))).Dgv.Rows)
                row.Cells[0].Value = properties.Contains((string)row.Cells[1].Value);
        }

        /// <summary>The report's HTML as text: a line per table row, its cells tab-separated.</summary>
        static string[] Report(string path) =>
            WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(File.ReadAllText(path), @"</t[hd]>\s*", "\t"), "<[^>]+>", "")).Split('\n')
                .Select(l => Regex.Replace(l.TrimEnd('\r'), "\t$", "")).Where(l => l.Length > 0).ToArray();

        /// <summary>
        /// Runs the stakeout report as its dialog's Create does, after the set-up; the lines answer
        /// the command line's prompts (the report file's last). Gives the report's table rows.
        /// </summary>
        static string[] Stakeout(Action<RadialStakeOutReport> setUp, params string[] lines)
        {
            // Deleting the file first means a report found afterwards was written by this run; the
            // null returned when none exists is what PointsNotInTheDrawingAreReported checks.
            string path = Path.Combine(Host.Folder, "stakeout.html");
            File.Delete(path);
            Host.Open(Drawing, lines.Concat(new[] { path }).ToArray());
            Host.OnForm<RadialStakeOutReport>(form =>
            {
                setUp(form);
                // btnOpen takes the report path, the last command-line answer, before
                // btnCreateReport writes the report; the form is closed once both have run.
                Click(form, "btnOpen");
                Click(form, "btnCreateReport");
                form.Close();
            });
            Host.Command("AeccReportRadialConsecutiveInv");
            return File.Exists(path) ? Report(path) : null;
        }

        // Occupied point 1 typed, backsight 2 picked, the points of the group Topo and 99, which
        // the drawing doesn't have.
        [Fact]
        public void RadialStakeoutGivesAnglesAndDistancesFromTheOccupiedPoint()
        {
            string[] report = Stakeout(form =>
            {
                Find(form, "txtBasePointNumber").Text = "1";
                // The first answer, A2, is the handle of point 2, so picking the backsight takes
                // that point.
                Click(form, "btnSelectPointBackSightPoint");
                Host.OnForm<PointGroupSelection>(groups =>
                {
                    DataGridView grid = (DataGridView)Find(groups, "GridViewPointGroups");
                    // Column 0 is the tick and column 1 the group name; ticking Topo selects
                    // points 3, 4, 5 and 7, its query being 3-5,7.
                    grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "Topo").Cells[0].Value = true;
                    Click(groups, "btnOk");
                });
                // Answered with Group, the point-picking opens the group dialog handled above, and
                // the ticked groups fill txtPointNumbers; 99 is then appended by hand.
                Click(form, "btnSelectCOGOPoints");
                Find(form, "txtPointNumbers").Text += ",99";
                Columns(form, "Point Number", "Description", "Angle(dd.dms)", "Horizontal Distance", "Slope Distance", "Direction", "Northing", "Easting", "Elevation");
            }, "A2", "Group");

            // The occupied and backsight points are each listed with their number, northing,
            // easting and elevation.
            Assert.Contains("1\t1000.0000\t1000.0000\t100.000", report);
            Assert.Contains("2\t1100.0000\t1000.0000\t101.000", report);
            // Point 99 gives no row. For 7, 30 east and 40 north give 50 horizontally and
            // atan(30/40) = 36°52'12" clockwise from the north backsight; its 5 rise gives
            // sqrt(50² + 5²) = 50.249. Point 3's rise of 2 gives 100.020, and point 5's rise of 0
            // keeps 100.000.
            Assert.Equal(new[]
            {
                "Point Number\tDescription\tAngle\tDistance\tSlope Distance\tDirection\tNorthing\tEasting\tElevation",
                "3\tIP\t90°0'0\"\t100.000\t100.020\tN90°0'0\"E\t1000.0000\t1100.0000\t102.000",
                "4\tIP\t180°0'0\"\t100.000\t100.020\tS0°0'0\"E\t900.0000\t1000.0000\t98.000",
                "5\tIP\t270°0'0\"\t100.000\t100.000\tN90°0'0\"W\t1000.0000\t900.0000\t100.000",
                "7\tIP\t36°52'12\"\t50.000\t50.249\tN36°52'12\"E\t1040.0000\t1030.0000\t105.000",
            }, report.SkipWhile(l => !l.StartsWith("Point Number")).Take(5));
        }

        // The points closed back to the first: each row is the leg to the next point, the angle
        // turned at every point between.
        [Fact]
        public void ConsecutiveStakeoutGoesFromPointToPoint()
        {
            string[] report = Stakeout(form =>
            {
                ((RadioButton)Find(form, "radioConsecutive")).Checked = true;
                Find(form, "txtPointNumbers").Text = "3-5,3";
                Columns(form, "Point Number", "Description", "Angle(dd.dms)", "Horizontal Distance", "Cumulative Horizontal Distance", "Northing", "Easting", "Elevation");
            });

            // The legs 3 to 4 and 4 to 5 are each sqrt(100² + 100²) = 141.421 and 5 to 3 is 200,
            // summing to 141.421, 282.843 and 482.843. At 4 the angle turns clockwise from the
            // direction back to 3 (45°) to the one ahead to 5 (315°), giving 270°; at 5 it turns
            // from 135° to 90°, giving 315°. The first row has no turned angle, and the last has
            // neither angle nor leg.
            Assert.Equal(new[]
            {
                "Point Number\tDescription\tAngle\tDistance\tCummulative Distance\tNorthing\tEasting\tElevation",
                "3\tIP\t\t141.421\t141.421\t1000.0000\t1100.0000\t102.000",
                "4\tIP\t270°0'0\"\t141.421\t282.843\t900.0000\t1000.0000\t98.000",
                "5\tIP\t315°0'0\"\t200.000\t482.843\t1000.0000\t900.0000\t100.000",
                "3\tIP\t\t\t\t1000.0000\t1100.0000\t102.000",
            }, report.SkipWhile(l => !l.StartsWith("Point Number")).Take(5));
        }

        // Point 7 seen from 1 with the backsight north: turned clockwise and counter-clockwise,
        // and deflected from the backsight line produced, both ways.
        [Theory]
        [InlineData(0, "36°52'12\"")]
        [InlineData(1, "323°7'48\"")]
        [InlineData(2, "216°52'12\"")]
        [InlineData(3, "143°7'48\"")]
        public void EachAngleType(int type, string angle)
        {
            // The direction to 7 is 36°52'12" and the backsight 0°. Index 1 gives 360° minus that,
            // 323°7'48". Index 2 measures clockwise from the produced line at 180°, 180° +
            // 36°52'12" = 216°52'12", and index 3 the rest of the circle, 143°7'48".
            string[] report = Stakeout(form =>
            {
                Find(form, "txtBasePointNumber").Text = "1";
                Find(form, "txtBacksightPointNumber").Text = "2";
                Find(form, "txtPointNumbers").Text = "7";
                ((ComboBox)Find(form, "cmbAngleType")).SelectedIndex = type;
                Columns(form, "Point Number", "Angle(dd.dms)");
            });

            Assert.Contains("7\t" + angle, report);
        }

        // A backsight direction picked as two points (east) stands in for a backsight point.
        [Fact]
        public void ABacksightDirectionStandsForTheBacksightPoint()
        {
            string[] report = Stakeout(form =>
            {
                Find(form, "txtBasePointNumber").Text = "1";
                ((CheckBox)Find(form, "chkBacksightAngle")).Checked = true;
                Click(form, "btnSelectBacksightAngle");
                Find(form, "txtPointNumbers").Text = "7";
                Columns(form, "Point Number", "Angle(dd.dms)");
            }, "0,0", "10,0");

            // Picked from 0,0 to 10,0, the backsight runs due east at 90°. Turned clockwise from
            // it, 7 at 36°52'12" lies at 360° − 90° + 36°52'12" = 306°52'12".
            Assert.Contains("Backsight Direction: 90°0'0\"", report);
            Assert.Contains("7\t306°52'12\"", report);
        }

        // Numbers picked at the command line are written as a list with ranges.
        [Theory]
        [InlineData("1-3,5,6", "1-3,5-6")]
        [InlineData("2,4,5,7", "2,4-5,7")]
        public void PickedNumbersAreListedWithRanges(string typed, string listed)
        {
            // Numbers answers the point-picking prompt and the typed list follows. Runs of two or
            // more consecutive numbers become ranges, so 5,6 becomes 5-6 and 4,5 becomes 4-5,
            // while lone 2 and 7 stay as they are.
            Host.Open(Drawing, "Numbers", typed);
            string text = null;
            Host.OnForm<RadialStakeOutReport>(form =>
            {
                Click(form, "btnSelectCOGOPoints");
                text = Find(form, "txtPointNumbers").Text;
                form.Close();
            });
            Host.Command("AeccReportRadialConsecutiveInv");

            Assert.Equal(listed, text);
        }

        // An occupied point the drawing lacks, typed as a number or a name, and a consecutive list
        // of none of its points are reported, and no report is written.
        [Theory]
        [InlineData("99", "3", "The occupied point number selected is not found")]
        [InlineData("NOPE", "3", "The occupied point number selected is not found")]
        [InlineData(null, "98,99", "No Points Present in drawing")]
        public void PointsNotInTheDrawingAreReported(string occupied, string points, string expected)
        {
            string message = null;
            string[] report = Stakeout(form =>
            {
                // Without an occupied point the consecutive mode is chosen instead; there 98 and
                // 99, both absent, leave no points at all.
                if (occupied == null)
                    ((RadioButton)Find(form, "radioConsecutive")).Checked = true;
                else
                {
                    Find(form, "txtBasePointNumber").Text = occupied;
                    Find(form, "txtBacksightPointNumber").Text = "2";
                }
                Find(form, "txtPointNumbers").Text = points;
                // The message box handler is registered inside the dialog handler, before Stakeout
                // clicks Create, so it catches the box that Create shows; only the start of its
                // text is checked.
                Host.OnForm(f => f.GetType().Name == "MessageBoxForm", box => { message = Host.MessageText(box); box.Close(); });
            });

            Assert.Null(report);
            Assert.StartsWith(expected, message);
        }

        // In grads, the backsight direction east shows as 100.
        [Fact]
        public void TheBacksightDirectionIsShownInTheAngleUnit()
        {
            string text = null;
            // Grad angle units go into the drawing's ambient settings. The east direction, 90°, is
            // 100 grads, and the Decimal format shows it with four places.
            Host.Open(Drawing.Replace("<Drawing>", "<Drawing><AmbientSettings><Angle Unit='Grad' Format='Decimal' /></AmbientSettings>"), "0,0", "10,0");
            Host.OnForm<RadialStakeOutReport>(form =>
            {
                ((CheckBox)Find(form, "chkBacksightAngle")).Checked = true;
                Click(form, "btnSelectBacksightAngle");
                text = Find(form, "txtBSDir").Text;
                form.Close();
            });
            Host.Command("AeccReportRadialConsecutiveInv");

            Assert.Equal("100.0000", text);
        }

        [Fact]
        public void CogoReportGivesEachPointsProperties()
        {
            string path = Path.Combine(Host.Folder, "cogo.html");
            File.Delete(path);
            // Selection answers the prompt with the handles A6 A1 A3, yet the tables come out for
            // points 1, 3 and 6, in that order, not in the picked order.
            Host.Open(Drawing, "Selection", "A6 A1 A3", path);
            Host.OnForm<CogoReporting>(form =>
            {
                Click(form, "btnSelectCOGOPoints");
                Columns(form, "Point Number", "Point Name", "Northing", "Easting", "Elevation", "Raw Description", "Description", "Latitude", "Longitude",
                    "Grid Northing", "Grid Easting");
                Click(form, "btnOpen");
                Click(form, "btnCreateReport");
                form.Close();
            });
            Host.Command("AeccReportCogoPoint");

            string[] report = Report(path);
            // Each point's table starts with the header Property Name and Property Value;
            // splitting on it and skipping the first piece drops the text before the first table.
            string[][] tables = string.Join("\n", report).Split(new[] { "Property Name\tProperty Value\n" }, StringSplitOptions.None).Skip(1)
                .Select(t => t.Split('\n').Where(l => l.Length > 0).ToArray()).ToArray();
            // Latitude 45.5 shows as 45°30'0" N, and longitude −122.25 as 122°15'0" W, the sign
            // becoming the hemisphere. Values a point lacks, such as 3's latitude or 6's
            // elevation, are empty cells. Owner and Status come from the Survey classification and
            // are filled only for point 3.
            Assert.Equal(new[]
            {
                "Point Number\t1", "Point Name\t", "Northing\t1000.0000", "Easting\t1000.0000", "Elevation\t100.000", "Raw Description\tCP",
                "Description\tCP", "Latitude\t45°30'0\" N", "Longitude\t122°15'0\" W", "Grid Northing\t5000.5000", "Grid Easting\t2000.2500",
                "Owner\t", "Status\t"
            }, tables[0]);
            Assert.Equal(new[] { "Point Number\t3", "Point Name\t", "Northing\t1000.0000", "Easting\t1100.0000", "Elevation\t102.000",
                "Raw Description\tIP", "Description\tIP", "Latitude\t", "Longitude\t", "Grid Northing\t", "Grid Easting\t", "Owner\tCity", "Status\tFound" }, tables[1]);
            Assert.Equal(new[] { "Point Number\t6", "Point Name\tTREE1", "Northing\t1100.0000", "Easting\t1100.0000", "Elevation\t",
                "Raw Description\tTREE", "Description\tTREE", "Latitude\t", "Longitude\t", "Grid Northing\t", "Grid Easting\t", "Owner\t", "Status\t" }, tables[2]);
        }

        // Create without points says so and writes no report, in both dialogs.
        [Fact]
        public void CreateWithNoPointsSaysSo()
        {
            string path = Path.Combine(Host.Folder, "none.html");
            File.Delete(path);
            // The same path answers each command's report-file prompt, and neither command may
            // write it.
            Host.Open(Drawing, path, path);

            // The COGO report's message ends in a space, which the exact comparison requires.
            Assert.Equal("No Cogopoints are selected. ", CreateMessage<CogoReporting>("AeccReportCogoPoint"));
            Assert.Equal("No Points Present in drawing", CreateMessage<RadialStakeOutReport>("AeccReportRadialConsecutiveInv"));
            Assert.False(File.Exists(path));
        }

        /// <summary>The message that Create shows in the dialog, the report file picked first.</summary>
        static string CreateMessage<T>(string command) where T : Form
        {
            string message = null;
            Host.OnForm<T>(form =>
            {
                Host.OnForm(f => f.GetType().Name == "MessageBoxForm", box => { message = Host.MessageText(box); box.Close(); });
                // btnOpen takes the next command-line answer as the report file, so Create finds a
                // file chosen and complains only of the missing points.
                Click(form, "btnOpen");
                Click(form, "btnCreateReport");
                form.Close();
            });
            Host.Command(command);
            return message;
        }
    }
}
