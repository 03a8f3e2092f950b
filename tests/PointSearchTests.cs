using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.Civil.Custom;
using Autodesk.Civil.Custom.Controls;
using Autodesk.Civil.Custom.Utilities;
using Xunit;

namespace Tests
{
    public class PointSearchTests
    {
        // Points 1 and 2 lie 0.036 apart, 3 and 4 0.032 apart (0.2 apart in elevation); 5 lies
        // 0.07 from 1 and 0.058 from 2, 6 far from all. The polyline 1F encloses 1, 2 and 5.
        const string Drawing =
            "<Drawing>" +
            "<CogoPoint PointNumber='1' PointName='CP1' Easting='1000' Northing='1000' Elevation='100' RawDescription='CP' UserDefinedProperties='Field Crew=JS' />" +
            "<CogoPoint PointNumber='2' PointName='CP2' Easting='1000.03' Northing='1000.02' Elevation='100' RawDescription='CP' UserDefinedProperties='Field Crew=JS' />" +
            "<CogoPoint PointNumber='3' PointName='IP3' Easting='1100' Northing='1000' Elevation='101' RawDescription='IP' UserDefinedProperties='Field Crew=AB' />" +
            "<CogoPoint PointNumber='4' PointName='IP4' Easting='1100.03' Northing='1000.01' Elevation='101.2' RawDescription='IP' UserDefinedProperties='Field Crew=AB' />" +
            "<CogoPoint PointNumber='5' Easting='1000' Northing='1000.07' Elevation='100' RawDescription='CP' />" +
            "<CogoPoint PointNumber='6' Easting='1050' Northing='1050' Elevation='99' RawDescription='TREE' />" +
            "<Polyline Handle='1F' Vertices='990,990 1010,990 1010,1010 990,1010' Closed='True' />" +
            "<UserDefinedPropertyClassification Name='Survey' Properties='Owner,Field Crew' />" +
            "</Drawing>";

        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        static void Click(Form form, string name) => ((Button)Find(form, name)).PerformClick();

        static void Check(Form form, string name, bool check = true) => ((CheckBox)Find(form, name)).Checked = check;

        // The dialog's own grid (the report panel's grid has the same name).
        static DataGridView Grid(Form form) => (DataGridView)Find(form, "groupBox2").Controls["m_dgv"];

        // The rows shown, as "point-closest point".
        static string Shown(Form form) =>
            string.Join(" ", Grid(form).Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells[0].Value + "-" + r.Cells[1].Value));

        /// <summary>Searches at the tolerance, and at the vertical one when given (else unticked).</summary>
        static void Search(Form form, string tolerance, string vertical = null)
        {
            Find(form, "txtTolerance").Text = tolerance;
            Check(form, "chkVertTolerance", vertical != null);
            Find(form, "txtVertTolerance").Text = vertical ?? "";
            Click(form, "btnDuplicatePointsSearch");
        }

        /// <summary>
        /// Starts the dialog through its command, picks the report file with the output panel's
        /// ... button, runs the action, clicks Create and Close, and gives the report's lines, cells
        /// tab-separated. The lines answer the command line's prompts after the file's.
        /// </summary>
        static string[] Run(string drawing, Action<Form> action, params string[] lines)
        {
            string path = Path.Combine(Host.Folder, "search.html");
            File.Delete(path);
            Host.Open(drawing, new[] { path }.Concat(lines).ToArray());
            Host.OnForm<PointSearch>(form =>
            {
                Click(form, "btnOpen");
                action(form);
                Click(form, "btnCreateReport");
                Click(form, "btnClose");
            });
            Host.Command("AeccReportPointProx");
            return WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(File.ReadAllText(path), @"</t[hd]>\s*", "\t"), "<[^>]+>", "")).Split('\n')
                .Select(l => Regex.Replace(l.TrimEnd('\r'), "\t$", "")).Where(l => l.Contains("\t")).ToArray();
        }

        // ---- The job ----

        [Fact]
        public void SearchListsThePairsWithinTheToleranceAndCreateWritesThem()
        {
            string shown = null;
            string[] report = Run(Drawing, form =>
            {
                Search(form, "0.05");
                shown = Shown(form);
                Grid(form).SelectAll();
                Click(form, "btnZoomToPoints");
            });

            Assert.Equal("1-2 3-4", shown);
            Assert.Equal(new[]
            {
                "Point Number\tClosest Point Number\tClosest Point Name\tNorthing\tEasting\tElevation\tRaw Description\tFull Description",
                "1\t2\tCP2\t1000.0000\t1000.0000\t100.000\tCP\tCP",
                "3\t4\tIP4\t1000.0000\t1100.0000\t101.000\tIP\tIP",
            }, report);
            // Zoom: a window around points 1 and 3, the rows' points.
            Assert.Equal("(1050,1000,0)", Application.GetSystemVariable("VIEWCTR").ToString());
            Assert.Equal(100.0, (double)Application.GetSystemVariable("VIEWSIZE"), 9);
        }

        // ---- The rules ----

        // The tolerances start at one unit of the coordinate precision; within 0.1 vertically only
        // the pair 1-2 is left.
        [Fact]
        public void VerticalToleranceLeavesOutPairsFartherApartInElevation()
        {
            string tolerance = null, shown = null;
            Run(Drawing, form =>
            {
                tolerance = Find(form, "txtTolerance").Text + " " + Find(form, "txtVertTolerance").Text;
                Search(form, "0.05", "0.1");
                shown = Shown(form);
            });

            Assert.Equal("0.0001 0.0001", tolerance);
            Assert.Equal("1-2", shown);
        }

        // Each filter alone, on the Filters tab: names by pattern, description, elevation range,
        // inside the polyline picked (all hidden until one is), and a property whose name has a
        // space.
        [Fact]
        public void EachFilterHidesTheRowsThatDontMatch()
        {
            List<string> shown = new List<string>();
            Run(Drawing, form =>
            {
                Search(form, "0.05");
                ((TabControl)Find(form, "tabControl1")).SelectedIndex = 1;
                Find(form, "txtPointName").Text = "CP*";
                Check(form, "chkPointName");
                shown.Add(Shown(form));
                Check(form, "chkPointName", false);
                shown.Add(Shown(form));

                Find(form, "txtDescription").Text = "ip";
                Check(form, "chkDescription");
                shown.Add(Shown(form));
                Check(form, "chkDescription", false);

                Find(form, "txtStartElevation").Text = "100";
                Find(form, "txtEndElevation").Text = "100.5";
                Check(form, "chkelevationRange");
                shown.Add(Shown(form));
                Check(form, "chkelevationRange", false);

                Check(form, "chkArea");
                shown.Add(Shown(form));
                Click(form, "btnSelectAreaObject");
                shown.Add(Shown(form));
                Check(form, "chkArea", false);

                Check(form, "m_chkUDP_Classes");
                ((ComboBox)Find(form, "m_cbUDP_Name")).SelectedItem = "Field Crew";
                Find(form, "m_txtUDP_Value").Text = "ab";
                Click(form, "m_btnApplyPtFilters");
                shown.Add(Shown(form));
            }, "1F");

            Assert.Equal(new[] { "1-2", "1-2 3-4", "3-4", "1-2", "", "1-2", "3-4" }, shown);
        }

        // Points 7 and 8 have no elevation, so their row's cell is empty: the range is filled from
        // the other rows and leaves it out.
        [Fact]
        public void RowsWithoutElevationAreLeftOutOfTheElevationRange()
        {
            string range = null, shown = null;
            Run(Drawing.Replace("</Drawing>", "<CogoPoint PointNumber='7' Easting='1200' Northing='1000' /><CogoPoint PointNumber='8' Easting='1200.01' Northing='1000' /></Drawing>"), form =>
            {
                Search(form, "0.05");
                ((TabControl)Find(form, "tabControl1")).SelectedIndex = 1;
                Check(form, "chkelevationRange");
                range = Find(form, "txtStartElevation").Text + " " + Find(form, "txtEndElevation").Text;
                shown = Shown(form);
            });

            Assert.Equal("100.000 101.000", range);
            Assert.Equal("1-2 3-4", shown);
        }

        // A drawing's property row moved up in the report settings is taken out with the others
        // when a survey project's properties take their place.
        [Fact]
        public void PropertyRowsMovedUpAreReplacedByTheSurveyProjects()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Host.Folder, "Surveys", "Crews")).FullName;
            File.WriteAllText(Path.Combine(folder, "project.xml"), "<SurveyProject><PointProperties><UserDefined Name='Crew' /></PointProperties></SurveyProject>");
            string[] before = null, after = null;
            Run(Drawing.Replace("</Drawing>", "<AmbientSettings><Survey WorkingFolder='" + Path.GetDirectoryName(folder) + "' /></AmbientSettings></Drawing>"), form =>
            {
                DataGridView settings = ((ReportSettings)Find(form, "m_rs")).Dgv;
                settings.ClearSelection();
                settings.Rows[settings.Rows.Count - 1].Selected = true;
                Click(form, "btnMoveUp");
                before = settings.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).ToArray();
                ((RadioButton)Find(form, "radioSurveyDatabasePoints")).Checked = true;
                ((ComboBox)Find(form, "cmbSurveyDatabase")).SelectedItem = "Crews";
                after = settings.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).ToArray();
            });

            Assert.Equal(new[] { "Field Crew", "Owner" }, before.Skip(before.Length - 2));
            Assert.Equal(before.Take(before.Length - 2).Concat(new[] { "Crew" }), after);
        }

        // A project in feet: the tolerance is in feet (point 3 lies 20 feet from 1), coordinates are
        // shown in feet, and each property in its column, whichever the point holds. Close closes
        // the project again, as none was open.
        [Fact]
        public void SurveyDatabasePointsAreSearchedInTheProjectsUnit()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Host.Folder, "Surveys", "Near")).FullName;
            File.WriteAllText(Path.Combine(folder, "project.xml"),
                "<SurveyProject><Settings DistanceUnit='Foot' />" +
                "<PointProperties><LandXML Name='state' /><UserDefined Name='Crew' DisplayName='Crew Chief' /></PointProperties>" +
                "<Point Number='1' Northing='304.8' Easting='609.6' Elevation='30.48' Description='CP' />" +
                "<Point Number='2' Northing='305.1048' Easting='612.648' Elevation='30.48' Description='CP'><UserDefined Name='Crew' Value='AB' /></Point>" +
                "<Point Number='3' Northing='310.896' Easting='609.6' Elevation='30.48' Description='CP' />" +
                "</SurveyProject>");
            string[] report = Run("<Drawing><AmbientSettings><Survey WorkingFolder='" + Path.GetDirectoryName(folder) + "' /></AmbientSettings></Drawing>", form =>
            {
                ((RadioButton)Find(form, "radioSurveyDatabasePoints")).Checked = true;
                ((ComboBox)Find(form, "cmbSurveyDatabase")).SelectedItem = "Near";
                foreach (DataGridViewRow row in ((ReportSettings)Find(form, "m_rs")).Dgv.Rows)
                    row.Cells[0].Value = (bool)row.Cells[0].Value || new[] { "state", "Crew Chief" }.Contains((string)row.Cells[2].Value);
                Search(form, "12");
            });

            Assert.Equal(new[]
            {
                "Point Number\tClosest Point Number\tClosest Point Name\tNorthing\tEasting\tElevation\tRaw Description\tFull Description\tstate\tCrew Chief",
                "1\t2\t\t1000.0000\t2000.0000\t100.000\tCP\t\t\tAB",
            }, report);
            Assert.Null(C3DCOM.AeccSurveyDoc.CurrentProject);
        }

        // "abc" is refused with the code's message, and the search falls back to 0.0001.
        [Fact]
        public void ToleranceThatIsNotAPositiveNumberIsRefused()
        {
            string message = null, shown = null;
            Run(Drawing, form =>
            {
                Host.OnForm(f => f.GetType().Name == "MessageBoxForm", box => { message = Host.MessageText(box); box.Close(); });
                Search(form, "abc");
                shown = Shown(form);
            });

            Assert.Equal(LocalizedStrings.MsgForm_Err_PositveNumber, message);
            Assert.Equal("", shown);
        }
    }
}
