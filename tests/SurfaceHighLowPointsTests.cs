/*
 * Tests for the command that draws a surface's high and low points. Each test builds a drawing as
 * XML from the shared styles and grid surfaces. `Run` opens it with the prompt answers queued,
 * issues the command, then writes the active database to a file and reloads it as XML. `Group` and
 * `Points` then read the resulting point groups, which are named "Low Points-" or "High Points-"
 * plus the surface name, and their COGO points from that XML. Dialog handlers are registered
 * before `Run`, so they are waiting when the command opens its form.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Civil.Custom;
using Autodesk.Civil.Custom.Source.Utilities;
using Autodesk.Civil.Custom.Utilities;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    public class SurfaceHighLowPointsTests
    {
        // The point and label styles of the settings' defaults, and two more.
        const string Styles =
            "<PointStyle Handle='A1' Name='X High Points' /><PointStyle Handle='A2' Name='X Low Points' /><PointStyle Handle='A3' Name='Spot' />" +
            "<LabelStyle Handle='C1' Name='DR High Points' /><LabelStyle Handle='C2' Name='DR Low Points' /><LabelStyle Handle='C3' Name='Elevation' />";

        /// <summary>A 9 × 9 grid of points 10 apart at elevation 100, with a pit of 90 and a peak of 115 at the grid places given.</summary>
        static string Grid(string handle, string name, int pitX, int pitY, int peakX, int peakY)
        {
            // Runs x and y over 0 to 8, giving 81 points. The pit test comes first, so a pit and
            // peak on the same place give 90. For EG, the pit (2,3) becomes 20,30,90 and the peak
            // (6,5) becomes 60,50,115.
            string points = string.Concat(from x in Enumerable.Range(0, 9) from y in Enumerable.Range(0, 9)
                                          select string.Format("<Point Location='{0},{1},{2}' />", x * 10, y * 10, x == pitX && y == pitY ? 90 : x == peakX && y == peakY ? 115 : 100));
            // The description is the name plus " grid", which the list test reads back as "EG: EG
            // grid".
            return string.Format("<TinSurface Handle='{0}' Name='{1}' Description='{1} grid'>{2}</TinSurface>", handle, name, points);
        }

        /// <summary>
        /// The handle D1 is what the tests type at the surface prompt to pick this surface.
        /// </summary>
        static readonly string EG = Grid("D1", "EG", 2, 3, 6, 5);

        /// <summary>
        /// Runs the job through its command (after its check for surfaces), the lines answering its
        /// prompts; gives the drawing as it is saved afterwards.
        /// </summary>
        static XDocument Run(string drawing, params string[] lines)
        {
            // The lines answer the command's prompts in order: surface, boundary, then the go-on
            // prompt.
            Host.Open(drawing, lines);
            Host.Command("AeccDrawSurfaceHighLowPoints");
            string saved = Path.Combine(Host.Folder, "highlow.xml");
            // Saving and reloading makes the assertions see only what was written to the drawing,
            // so any temporary object still left would show up.
            CadHost.DrawingFile.Write(AcadApp.DocumentManager.MdiActiveDocument.Database, saved);
            return XDocument.Load(saved);
        }

        /// <summary>
        /// `Single` throws when the group is missing or doubled, so a test also fails if a group is
        /// not made exactly once.
        /// </summary>
        static XElement Group(XDocument drawing, string name) => drawing.Root.Elements("PointGroup").Single(g => (string)g.Attribute("Name") == name);

        /// <summary>The points of the group, "easting,northing,elevation" each.</summary>
        static string[] Points(XDocument drawing, string group) =>
            ((string)Group(drawing, group).Attribute("IncludeNumbers")).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(n => drawing.Root.Elements("CogoPoint").Single(p => (string)p.Attribute("PointNumber") == n.Trim()))
                .Select(p => string.Join(",", new[] { "Easting", "Northing", "Elevation" }.Select(a => ((double)p.Attribute(a)).ToString("0.###", CultureInfo.InvariantCulture))))
                .ToArray();

        // The surface picked, Enter for no boundary and Enter to go on.
        [Fact]
        public void GridSurfaceGivesItsPitAndPeakInTheirGroups()
        {
            // "D1" picks EG, the first Enter gives no boundary and the second goes on.
            XDocument drawing = Run("<Drawing>" + Styles + EG + "</Drawing>", "D1", "", "");

            Assert.Equal(new[] { "20,30,90" }, Points(drawing, "Low Points-EG"));
            Assert.Equal(new[] { "60,50,115" }, Points(drawing, "High Points-EG"));
            // A2 and C1 are the "X Low Points" and "DR High Points" styles named as the settings'
            // defaults.
            Assert.Equal("A2", (string)Group(drawing, "Low Points-EG").Attribute("PointStyleId"));
            Assert.Equal("C1", (string)Group(drawing, "High Points-EG").Attribute("PointLabelStyleId"));
            // Nothing temporary is left: no other surface, style, layer, polyline or point.
            Assert.Equal(new[] { "AmbientSettings", "CogoPoint", "LabelStyle", "PointGroup", "PointStyle", "SystemVariables", "TinSurface" },
                drawing.Root.Elements().Select(e => e.Name.LocalName).Distinct().OrderBy(n => n));
            // Only EG remains, so any surface made during the run is gone.
            Assert.Single(drawing.Root.Elements("TinSurface"));
        }

        [Fact]
        public void BoundaryAroundThePitGivesOnlyTheLowPoint()
        {
            // The closed polyline spans x 5–35 and y 15–45. It takes in the pit at 20,30 but not
            // the peak at 60,50.
            XDocument drawing = Run("<Drawing>" + Styles + EG + "<Polyline Handle='B0' Vertices='5,15 35,15 35,45 5,45' Closed='True' /></Drawing>", "D1", "B0", "");

            Assert.Equal(new[] { "20,30,90" }, Points(drawing, "Low Points-EG"));
            Assert.Empty(Points(drawing, "High Points-EG"));
            // The boundary the user picked stays in the drawing, once.
            Assert.Single(drawing.Root.Elements("Polyline"));
        }

        // Enter at the surface prompt opens the list; both surfaces are ticked.
        [Fact]
        public void SurfacesTickedInTheListEachGetTheirPoints()
        {
            string[] listed = null;
            Host.OnForm<TinSurfaceSelection>(form =>
            {
                DataGridView grid = (DataGridView)form.Controls.Find("GridViewTinSurfaces", true)[0];
                // Cells 2 and 3 hold name and description. The expected order is EG before FG,
                // although FG comes first in the drawing.
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + ": " + r.Cells[3].Value).ToArray();
                foreach (DataGridViewRow row in grid.Rows)
                    row.Cells[0].Value = true;
                ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
            });
            // The first Enter, at the surface prompt, opens the list form handled above.
            XDocument drawing = Run("<Drawing>" + Styles + Grid("D2", "FG", 7, 7, 1, 1) + EG + "</Drawing>", "", "", "");

            Assert.Equal(new[] { "EG: EG grid", "FG: FG grid" }, listed);
            Assert.Equal(new[] { "20,30,90" }, Points(drawing, "Low Points-EG"));
            Assert.Equal(new[] { "70,70,90" }, Points(drawing, "Low Points-FG"));
            // FG's pit (7,7) and peak (1,1) become 70,70,90 and 10,10,115.
            Assert.Equal(new[] { "10,10,115" }, Points(drawing, "High Points-FG"));
        }

        // Settings: the styles chosen are made the default, which the next run uses without asking.
        [Fact]
        public void StylesMadeDefaultStyleTheNextRunsGroups()
        {
            try
            {
                Host.OnForm<SurfaceHighLowPointsStyles>(form =>
                {
                    form.Controls.Find("ComboLowPointStyle", true)[0].Text = "Spot";
                    form.Controls.Find("ComboHighPointLabelStyle", true)[0].Text = "Elevation";
                    ((Button)form.Controls.Find("ButtonOK", true)[0]).PerformClick();
                });
                // "Settings" at the last prompt opens the styles form. This run only stores the
                // choices.
                Run("<Drawing>" + Styles + EG + "</Drawing>", "D1", "", "Settings");
                XDocument drawing = Run("<Drawing>" + Styles + EG + "</Drawing>", "D1", "", "");

                Assert.Equal("A3", (string)Group(drawing, "Low Points-EG").Attribute("PointStyleId"));
                Assert.Equal("C3", (string)Group(drawing, "High Points-EG").Attribute("PointLabelStyleId"));
                // The high point style was not changed in the form, so it keeps the default A1.
                Assert.Equal("A1", (string)Group(drawing, "High Points-EG").Attribute("PointStyleId"));
            }
            finally
            {
                // The settings outlive the test. Resetting them keeps the chosen styles from
                // leaking into the other tests' groups.
                HighLowPointSettings.Default.Reset();
            }
        }

        [Fact]
        public void SurfaceWithoutPointsGivesNoPointsAndLeavesNothingTemporary()
        {
            // A surface with no points, picked as D1.
            XDocument drawing = Run("<Drawing>" + Styles + "<TinSurface Handle='D1' Name='Empty' /></Drawing>", "D1", "", "");

            Assert.Empty(drawing.Root.Elements("CogoPoint"));
            // No layer or surface style made during the run remains afterwards.
            Assert.Empty(drawing.Root.Elements("Layer"));
            Assert.Empty(drawing.Root.Elements("SurfaceStyle"));
        }
    }
}
