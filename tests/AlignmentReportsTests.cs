/*
 * Drives the points-on-alignment dialog and the stationing report on drawings written as XML, and
 * checks the text and HTML files they write. Host opens a drawing, OnForm registers what to do to
 * a dialog before the command that shows it runs, and Command or Run starts the command; Report
 * keeps that order and then reads the output file. Most tests check which points fall in a station
 * range and within the tolerance of 10, and how station equations shift stations. The last checks
 * the stationing of the tangent, curve and tangent alignment.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.Custom;
using Xunit;

namespace Tests
{
    public class AlignmentReportsTests
    {
        // A 100 m tangent east from the origin, a curve of radius 200 turning 30 degrees left and a
        // 100 m tangent: stations 0+00.00 to 3+04.72. Points 1 to 4 lie beside it (offsets -5, 3,
        // 5 and 3.172), 5 lies before its start and 6 is 40 off.
        const string Alignment = @"
  <Alignment Handle='1A' Name='Main' Description='Road'>
    <Line StartPoint='0,0' EndPoint='100,0' />
    <Arc StartPoint='100,0' EndPoint='200,26.794919243112' CenterPoint='100,200' Clockwise='False' />
    <Line StartPoint='200,26.794919243112' EndPoint='286.602540378444,76.794919243112' />
  </Alignment>";
        /// <summary>
        /// The range is 100 + 200 × π/6 (104.72) + 100 = 304.72. Point 3 is 205 from the curve's
        /// center (100,200), 5 past the radius on the outer, right side, at 15 degrees along it:
        /// 200 × π/12 = 52.36, so 1+52.36. Point 4 lies 55.90 along and 3.172 right of the last
        /// tangent, which starts at 2+04.72, giving 2+60.62.
        /// </summary>
        const string Points = @"
  <CogoPoint PointNumber='1' Easting='50' Northing='5' Elevation='10' RawDescription='A' />
  <CogoPoint PointNumber='2' Easting='50' Northing='-3' Elevation='11' RawDescription='B' />
  <CogoPoint PointNumber='3' Easting='153.057904' Northing='1.985206' Elevation='12' RawDescription='C' />
  <CogoPoint PointNumber='4' Easting='250' Northing='52' Elevation='13' RawDescription='D' />
  <CogoPoint PointNumber='5' Easting='-20' Northing='0' Elevation='14' RawDescription='E' />
  <CogoPoint PointNumber='6' Easting='60' Northing='40' Elevation='15' RawDescription='F' />";

        /// <summary>
        /// Opens the points-on-alignment dialog through its command, runs the action on it and
        /// gives back the text report's lines; the output file is answered at the file prompt.
        /// </summary>
        static string[] Report(string drawing, Action<HorizontalAlignmentReport, DataGridView> action)
        {
            // Deleting first means a run that writes nothing returns null rather than an earlier
            // test's lines.
            string path = Path.Combine(Host.Folder, "alignment.txt");
            File.Delete(path);
            Host.Open(drawing, path);
            Host.OnForm<HorizontalAlignmentReport>(dialog =>
            {
                DataGridView grid = Alignments(dialog);
                ((TextBox)dialog.Controls.Find("txtTolerance", true)[0]).Text = "10";
                // Ticks and station cells must be set before btnOpen answers the file prompt and
                // btnCreateReport writes the file. Closing the dialog lets the command end.
                action(dialog, grid);
                ((Button)dialog.Controls.Find("btnOpen", true)[0]).PerformClick();
                ((Button)dialog.Controls.Find("btnCreateReport", true)[0]).PerformClick();
                dialog.Close();
            });
            Host.Command("AeccReportAlignPoints");
            return File.Exists(path) ? File.ReadAllLines(path) : null;
        }

        // The dialog's grid of alignments; the report settings panel has a grid of the same name.
        static DataGridView Alignments(Form dialog) => dialog.Controls.Find("m_dgv", true).Cast<DataGridView>().First(g => g.Columns.Contains("StartingStation"));

        /// <summary>
        /// Header and data lines have seven tab-separated fields. Each ticked alignment's block has
        /// its own header, so two alignments give two headers.
        /// </summary>
        static string[] Rows(string[] report) => report.Where(l => l.Split('\t').Length == 7).ToArray();

        [Fact]
        public void PointsBesideTheAlignmentAreListedWithStationAndOffset()
        {
            // Raw 1+00 = 10+00 on the second; its points stand at 10+50 and 12+25, after the typed start.
            string equated = "<Alignment Handle='2A' Name='Equated'><Line StartPoint='0,500' EndPoint='400,500' />" +
                "<StationEquation RawStationBack='100' StationBack='100' StationAhead='1000' EquationType='Increasing' /></Alignment>" +
                "<CogoPoint PointNumber='7' Easting='150' Northing='502' Elevation='1' RawDescription='G' />" +
                "<CogoPoint PointNumber='8' Easting='325' Northing='500' Elevation='2' RawDescription='H' />";
            string[] report = Report("<Drawing>" + Alignment + Points + equated + "</Drawing>", (d, grid) =>
            {
                // Cell 0 is the tick column; both alignments are ticked.
                grid.Rows[0].Cells[0].Value = grid.Rows[1].Cells[0].Value = true;
                // Starting at 10+20.00, past the equation at raw 1+00, keeps point 7 (raw 150
                // gives 10+50.00) and point 8 (12+25.00). Point 7 is 2 north of the east-running
                // line, so on the left, giving -2.000. Main keeps its whole range.
                grid.Rows[1].Cells["StartingStation"].Value = "10+20.00";
            });

            Assert.Contains("Alignment:  Main", report);
            Assert.Contains("Station range: 0+00.00 to 3+04.72", report);
            Assert.Equal(new[]
            {
                "Station\tStation Offset\tPoint Number\tNorthing\tEasting\tElevation\tDescription",
                "0+50.00\t-5.000\t1\t5.0000\t50.0000\t10.000\tA",
                "0+50.00\t3.000\t2\t-3.0000\t50.0000\t11.000\tB",
                "1+52.36\t5.000\t3\t1.9852\t153.0579\t12.000\tC",
                "2+60.62\t3.172\t4\t52.0000\t250.0000\t13.000\tD",
                "Station\tStation Offset\tPoint Number\tNorthing\tEasting\tElevation\tDescription",
                "10+50.00\t-2.000\t7\t502.0000\t150.0000\t1.000\tG",
                "12+25.00\t0.000\t8\t500.0000\t325.0000\t2.000\tH"
            }, Rows(report));
        }

        [Fact]
        public void TwoAlignmentsTickedAndAStartAfterTheEndGiveOneBlockEach()
        {
            string second = "<Alignment Handle='1B' Name='Side'><Line StartPoint='0,-3' EndPoint='60,-3' /></Alignment>";
            string[] report = Report("<Drawing>" + Alignment + second + Points + "</Drawing>", (d, grid) =>
            {
                grid.Rows[0].Cells[0].Value = true;
                grid.Rows[1].Cells[0].Value = true;
                // A start after the end gives Main no rows. On Side, point 5 lies before its
                // start, points 3 and 4 lie past its end at 60, and point 6 is 43 off.
                grid.Rows[0].Cells["StartingStation"].Value = "2+00.00";
                grid.Rows[0].Cells["EndingStation"].Value = "1+00.00";
            });

            Assert.Contains("Alignment:  Main", report);
            Assert.Contains("Alignment:  Side", report);
            // Main's range is empty; on Side, point 2 lies on it and point 1 is 8 off.
            Assert.Equal(new[] { "0+50.00\t-8.000\t1\t5.0000\t50.0000\t10.000\tA", "0+50.00\t0.000\t2\t-3.0000\t50.0000\t11.000\tB" },
                Rows(report).Where(r => !r.StartsWith("Station")).ToArray());
        }

        [Fact]
        public void AStationTypedAsEquatedIsKeptAndAToleranceBelowZeroIsRefused()
        {
            string equation = "<Alignment Handle='1A' Name='Main'><Line StartPoint='0,0' EndPoint='300,0' />" +
                "<StationEquation RawStationBack='100' StationBack='100' StationAhead='1000' EquationType='Increasing' /></Alignment>" +
                "<CogoPoint PointNumber='1' Easting='50' Northing='5' />";
            string cell = null, message = null;
            Host.Open("<Drawing>" + equation + "</Drawing>");
            Host.OnForm<HorizontalAlignmentReport>(dialog =>
            {
                DataGridView grid = Alignments(dialog);
                // Editing through the grid's editing control lets the dialog format the cell. The
                // typed "10+50" comes back as "10+50.00" and is not turned into a raw station,
                // though it lies past the equation.
                grid.CurrentCell = grid.Rows[0].Cells["StartingStation"];
                grid.BeginEdit(false);
                grid.EditingControl.Text = "10+50";
                grid.EndEdit();
                cell = (string)grid.Rows[0].Cells["StartingStation"].Value;
                // The handler is registered before the tolerance is typed, so it is in place
                // whichever of typing or closing shows the box.
                Host.OnForm(f => f.Text == LocalizedStrings.MsgForm_Title, box => { message = Host.MessageText(box); box.Close(); });
                ((TextBox)dialog.Controls.Find("txtTolerance", true)[0]).Text = "-5";
                dialog.Close();
            });
            Host.Command("AeccReportAlignPoints");

            Assert.Equal("10+50.00", cell);
            Assert.Equal(LocalizedStrings.MsgForm_Err_PositveNumber, message);
        }

        [Fact]
        public void StationingListsBeginPiAndEndWithDistancesAndBearings()
        {
            string path = Path.Combine(Host.Folder, "stationing.html");
            string output;
            // After the command, "1A" and the path answer its prompts for the alignment and the
            // output file.
            Host.Run("<Drawing>" + Alignment + "</Drawing>", out output, "AeccReportAlignStationing", "1A", path);

            string html = File.ReadAllText(path);
            string[] cells = System.Text.RegularExpressions.Regex.Matches(html, "<td[^>]*>(.*?)</td>").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
            Assert.Contains("<h1 align=\"center\">Alignment Stationing</h1>", html);
            // Cells run station, northing, easting, distance and bearing. The PI lies R·tan(15°) =
            // 200 × 0.26795 = 53.59 past the curve's start, at 1+53.59, easting 153.5898. Its
            // distance to the end, (133.0127, 76.7949) away, is 153.590, on a bearing 60 degrees
            // east of north. The first row has no previous point, so its distance and bearing are
            // empty.
            Assert.Equal(new[]
            {
                "0+00.00", "0.0000", "0.0000", "", "",
                "1+53.59", "0.0000", "153.5898", "153.590", "N90°0'0\"E",
                "3+04.72", "76.7949", "286.6025", "153.590", "N60°0'0\"E"
            }, cells);
        }
    }
}
