using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Civil.Custom;
using Xunit;

namespace Tests
{
    public class ProfileReportTests
    {
        // A 1000 m alignment; its design profile rises at 3%, falls at 2% and rises at 2% again,
        // with a 200 m crest at 300 that meets its passing but not its stopping sight criterion and
        // an 80 m sag at 600 that is too short.
        const string Main =
            "<Alignment Handle='A1' Name='Main' StartingStation='0'><Line StartPoint='0,0' EndPoint='1000,0' /></Alignment>" +
            "<Profile AlignmentId='A1' Name='Design' Description='Finished grade'>" +
            "<PVI Station='0' Elevation='100' />" +
            "<PVI Station='300' Elevation='109' CurveLength='200' HighestDesignSpeed='80' MinimumKValuePSD='35' MinimumKValueSSD='45' />" +
            "<PVI Station='600' Elevation='103' CurveLength='80' HighestDesignSpeed='80' MinimumKValueHSD='30' />" +
            "<PVI Station='1000' Elevation='111' /></Profile>";

        const string Crest = "0+300.00\t80\t3.00%\t-2.00%\t-5.00%\tCrest\t200.000\t[225.000]\t\t\t185.903\t173.897\t162.234\t[172.075]\t40.000\t\t35.000\t[45.000]\t[Yes]";
        const string Sag = "0+600.00\t80\t-2.00%\t2.00%\t4.00%\tSag\t80.000\t[120.000]\t97.583\t[133.068]\t\t\t\t\t20.000\t[30.000]\t\t\t[Yes]";

        static string Drawing(params string[] objects) =>
            "<Drawing><AmbientSettings><Distance Unit='Meter' /><Station Unit='Meter' /></AmbientSettings>" + string.Concat(objects) + "</Drawing>";

        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        static void Click(Form form, string name) => ((Button)Find(form, name)).PerformClick();

        static DataGridView Grid(Form form) => (DataGridView)Find(form, "GridViewProfiles");

        /// <summary>
        /// Starts the dialog through its command, runs the set-up on it, picks the output file with
        /// the ... button and creates the report; gives the file's lines, cells tab-separated and
        /// highlighted cells in brackets.
        /// </summary>
        static string[] Report(string drawing, Action<Form> setUp = null)
        {
            string path = Path.Combine(Host.Folder, "profiles.html");
            File.Delete(path);
            Host.Open(drawing, path);
            Host.OnForm<ProfileReport>(form =>
            {
                setUp?.Invoke(form);
                Click(form, "btnOpen");
                Click(form, "btnCreateReport");
                Click(form, "btnDone");
            });
            Host.Command("AeccReportProfGeom");
            string html = Regex.Replace(File.ReadAllText(path), @"<th[^>]*>(.*?)</th>\s*", "[$1]\t");
            html = Regex.Replace(html, @"</td>\s*", "\t");
            return Regex.Replace(html, "<[^>]+>", "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }

        [Fact]
        public void CurvesOfTheDesignProfileAreReportedWithTheirCriteria()
        {
            string[] report = Report(Drawing(Main));

            Assert.Contains("Profile:  Design", report);
            Assert.Contains("Station range: 0+000.00 to 1+000.00", report);
            Assert.Equal(new[] { Crest, Sag }, report.SkipWhile(l => !l.StartsWith("[PVI Station]")).Skip(1).ToArray());
        }

        // The existing-ground profile is not listed; a profile of one PVI is listed but has no curve
        // to report, so it gets no heading.
        [Fact]
        public void GroundProfilesAreLeftOutAndProfilesWithoutCurvesGetNoHeading()
        {
            string[] rows = null;
            string[] report = Report(Drawing(Main,
                "<Profile AlignmentId='A1' Name='Ground' ProfileType='EG'><PVI Station='0' Elevation='99' /><PVI Station='1000' Elevation='112' /></Profile>",
                "<Profile AlignmentId='A1' Name='Point'><PVI Station='100' Elevation='100' /></Profile>"),
                form => rows = Grid(form).Rows.Cast<DataGridViewRow>().Select(r => string.Join(";", r.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value))).ToArray());

            Assert.Equal(new[] { "Design;Finished grade;0+000.00;1+000.00;Main", "Point;;0+100.00;0+100.00;Main" }, rows);
            Assert.Equal(new[] { "Profile:  Design" }, report.Where(l => l.StartsWith("Profile:")));
        }

        [Theory]
        [InlineData("chkSagCurve", Crest)]
        [InlineData("chkCrestCurve", Sag)]
        public void CurveKindsUntickedAreLeftOut(string box, string curve)
        {
            string[] report = Report(Drawing(Main), form => ((CheckBox)Find(form, box)).Checked = false);

            Assert.Equal(new[] { curve }, report.SkipWhile(l => !l.StartsWith("[PVI Station]")).Skip(1).ToArray());
        }

        // A station typed in the end cell bounds the curves reported; one that isn't a station is
        // refused with a message, and the cell keeps its station.
        [Theory]
        [InlineData("0+450", "0+450.00", null, new[] { Crest })]
        [InlineData("", "1+000.00", "Entered start Station or End Station is not valid. Entered Station would be truncated.", new[] { Crest, Sag })]
        [InlineData("1+200", "1+000.00", "Entered start Station or End Station is not valid. Entered Station would be truncated.", new[] { Crest, Sag })]
        public void EndStationBoundsTheCurves(string typed, string cell, string message, string[] curves)
        {
            string shown = null, kept = null;
            if (message != null)
                Host.OnForm(f => f.GetType().Name.Contains("MessageBox"), f => { shown = Host.MessageText(f); f.Close(); });
            string[] report = Report(Drawing(Main), form =>
            {
                DataGridView grid = Grid(form);
                grid.CurrentCell = grid.Rows[0].Cells["EndingStation"];
                grid.BeginEdit(true);
                grid.EditingControl.Text = typed;
                grid.EndEdit();
                kept = (string)grid.CurrentCell.Value;
            });

            Assert.Equal(cell, kept);
            Assert.Equal(message, shown);
            Assert.Contains("Station range: 0+000.00 to " + cell, report);
            Assert.Equal(curves, report.SkipWhile(l => !l.StartsWith("[PVI Station]")).Skip(1).ToArray());
        }

        // Two alignments each have a profile called Design: a station typed in the second's row and
        // unticking the first go to the profile of that row.
        [Fact]
        public void SameNamedProfilesOfTwoAlignmentsAreKeptApart()
        {
            string[] report = Report(Drawing(Main,
                "<Alignment Handle='B1' Name='Ramp' StartingStation='0'><Line StartPoint='0,50' EndPoint='500,50' /></Alignment>",
                "<Profile AlignmentId='B1' Name='Design'><PVI Station='0' Elevation='100' /><PVI Station='250' Elevation='105' CurveLength='100' />" +
                "<PVI Station='500' Elevation='100' /></Profile>"),
                form =>
                {
                    DataGridView grid = Grid(form);
                    DataGridViewRow[] rows = grid.Rows.Cast<DataGridViewRow>().OrderBy(r => (string)r.Cells["AlignmentName"].Value).ToArray();
                    grid.CurrentCell = rows[1].Cells["EndingStation"];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "0+200";
                    grid.EndEdit();
                    grid.CurrentCell = rows[0].Cells["Include"];
                    rows[0].Cells["Include"].Value = false;
                });

            Assert.Equal(new[] { "Station range: 0+000.00 to 0+200.00" }, report.Where(l => l.StartsWith("Station range:")));
        }
    }
}
