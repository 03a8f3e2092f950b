using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.Custom;
using Xunit;

namespace Tests
{
    public class CorridorReportTests
    {
        // A corridor on a 100 ft baseline running east on a flat profile at 100, with an assembly
        // at stations 0, 50 and 100: an ETW point 3.6 left of it, 0.072 down, and an EOP point 4.2
        // right, 0.084 down. The other alignment runs beside it 10 ft to the north, from 10+00,
        // its raw 10+75 equated to 50+00.
        static readonly string Drawing = "<Drawing>" +
            "<Alignment Handle='10' Name='Centerline'><Line StartPoint='1000,2000' EndPoint='1100,2000' /></Alignment>" +
            "<Profile Handle='11' AlignmentId='10' Name='FG'><PVI Station='0' Elevation='100' /><PVI Station='100' Elevation='100' /></Profile>" +
            "<Alignment Handle='12' Name='Offset line' StartingStation='1000'><Line StartPoint='1000,2010' EndPoint='1100,2010' />" +
            "<StationEquation RawStationBack='1075' StationBack='1075' StationAhead='5000' EquationType='Increasing' /></Alignment>" +
            "<Corridor Name='Road'><Baseline AlignmentId='10' ProfileId='11'><BaselineRegion>" +
            string.Concat(new[] { 0, 50, 100 }.Select(station => "<AppliedAssembly><AppliedSubassembly>" +
                "<CalculatedPoint CorridorCodes='ETW' StationOffsetElevationToBaseline='" + station + ",-3.6,-0.072' />" +
                "<CalculatedPoint CorridorCodes='EOP' StationOffsetElevationToBaseline='" + station + ",4.2,-0.084' />" +
                "</AppliedSubassembly></AppliedAssembly>")) +
            "</BaselineRegion></Baseline></Corridor></Drawing>";

        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        // Picks the corridor as the dialog's list does, then ticks the codes (all with Check All),
        // types the stations and picks the reference alignment where given, asks for a text file
        // with the report panel's ... button and creates the report; gives its table's lines.
        static string[] Report(string[] codes = null, string start = null, string end = null, string reference = null, string drawing = null)
        {
            string path = Path.Combine(Host.Folder, "corridor.txt");
            File.Delete(path);
            Host.Open(drawing ?? Drawing, path);
            Host.OnForm<BridgeDeckSurfaceGeometry>(form =>
            {
                ((ListBox)Find(form, "lstCorridors")).SelectedItem = "Road";
                CheckedListBox list = (CheckedListBox)Find(form, "chkListPointCodes");
                if (codes == null)
                    ((Button)Find(form, "btnCheckAll")).PerformClick();
                else
                    foreach (string code in codes)
                        list.SetItemChecked(list.Items.IndexOf(code), true);
                if (start != null)
                    Find(form, "txtStartStation").Text = start;
                if (end != null)
                    Find(form, "txtEndStation").Text = end;
                if (reference != null)
                    ((ComboBox)Find(form, "cmbAlignmentAssocColumnDisplay")).SelectedItem = reference;
                ((Button)Find(form, "btnOpen")).PerformClick();
                ((Button)Find(form, "btnCreateReport")).PerformClick();
                form.Close();
            });
            Host.Command("AeccReportCorridorPoints");
            return File.ReadAllLines(path).SkipWhile(l => !l.StartsWith("Station")).ToArray();
        }

        [Fact]
        public void ReportListsTheCodedPointsByStationOffsetAndElevation()
        {
            Assert.Equal(new[]
            {
                "Station\tOffset\tNorthing\tEasting\tElevation\tDescription",
                "0+00.00\t-3.600\t2003.6000\t1000.0000\t99.928\tETW",
                "0+00.00\t4.200\t1995.8000\t1000.0000\t99.916\tEOP",
                "0+50.00\t-3.600\t2003.6000\t1050.0000\t99.928\tETW",
                "0+50.00\t4.200\t1995.8000\t1050.0000\t99.916\tEOP",
                "1+00.00\t-3.600\t2003.6000\t1100.0000\t99.928\tETW",
                "1+00.00\t4.200\t1995.8000\t1100.0000\t99.916\tEOP",
            }, Report());
        }

        // An unticked code, a station range and another reference alignment each change the rows.
        [Theory]
        [InlineData("codes", "0+00.00\t-3.600\t2003.6000\t1000.0000\t99.928\tETW|0+50.00\t-3.600\t2003.6000\t1050.0000\t99.928\tETW|1+00.00\t-3.600\t2003.6000\t1100.0000\t99.928\tETW")]
        [InlineData("range", "0+50.00\t-3.600\t2003.6000\t1050.0000\t99.928\tETW|0+50.00\t4.200\t1995.8000\t1050.0000\t99.916\tEOP")]
        [InlineData("reference", "10+00.00\t6.400\t2003.6000\t1000.0000\t99.928\tETW|10+00.00\t14.200\t1995.8000\t1000.0000\t99.916\tEOP|" +
            "10+50.00\t6.400\t2003.6000\t1050.0000\t99.928\tETW|10+50.00\t14.200\t1995.8000\t1050.0000\t99.916\tEOP|" +
            "50+25.00\t6.400\t2003.6000\t1100.0000\t99.928\tETW|50+25.00\t14.200\t1995.8000\t1100.0000\t99.916\tEOP")]
        public void CodesStationRangeAndReferenceAlignmentChooseTheRows(string rule, string rows)
        {
            string[] report = rule == "codes" ? Report(codes: new[] { "ETW" })
                : rule == "range" ? Report(start: "0+25.00", end: "0+75.00")
                : Report(reference: "Offset line");

            Assert.Equal(rows.Split('|'), report.Skip(1));
        }

        // A station written finer than the distance precision is still the point's own.
        [Fact]
        public void AStationFinerThanTheDistancePrecisionIsThePointsOwn()
        {
            string[] report = Report(codes: new[] { "ETW" }, drawing: Drawing.Replace("<Drawing>", "<Drawing><AmbientSettings><Station Precision='3' /><Distance Precision='2' /></AmbientSettings>")
                .Replace("'50,-3.6", "'50.125,-3.6"));

            Assert.Equal(new[] { "0+00.000", "0+50.125", "1+00.000" }, report.Skip(1).Select(r => r.Split('\t')[0]));
        }
    }
}
