using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Civil.Custom;
using Autodesk.Civil.Custom.Utilities;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    public class QuickCrossSectionTests
    {
        const string Styles =
            "<SectionStyle Handle='A1' Name='Existing Ground' /><SectionStyle Handle='A2' Name='Design' />" +
            "<SectionViewStyle Handle='B1' Name='Road Section' /><SectionViewStyle Handle='B2' Name='Grid' />" +
            "<SectionViewBandSetStyle Handle='C1' Name='Offsets' />";

        /// <summary>A 5 × 5 grid of points 25 apart from 0,0 to 100,100, at the elevation the function gives.</summary>
        static string Surface(string handle, string name, Func<double, double, double> z) =>
            string.Format("<TinSurface Handle='{0}' Name='{1}'>{2}</TinSurface>", handle, name, string.Concat(
                from x in Enumerable.Range(0, 5) from y in Enumerable.Range(0, 5)
                select string.Format(CultureInfo.InvariantCulture, "<Point Location='{0},{1},{2}' />", x * 25, y * 25, z(x * 25, y * 25))));

        // EG is a plane rising 0.1 to the east and 0.05 to the north; FG is flat at 90.
        static double Plane(double x, double y) => 100 + 0.1 * x + 0.05 * y;
        static readonly string Surfaces = Surface("D1", "EG", Plane) + Surface("D2", "FG", (x, y) => 90);

        /// <summary>
        /// Runs the job through its command (after its check for surfaces), the lines answering its
        /// prompts; gives the drawing as it is saved afterwards and what the command line showed.
        /// </summary>
        static XDocument Run(string drawing, out string output, params string[] lines)
        {
            StringWriter writer = Host.Open(drawing, lines);
            Host.Command("AeccCreateQuickCrossSection");
            string saved = Path.Combine(Host.Folder, "quick.xml");
            CadHost.DrawingFile.Write(AcadApp.DocumentManager.MdiActiveDocument.Database, saved);
            output = writer.ToString();
            return XDocument.Load(saved);
        }

        static XDocument Run(out string output, params string[] lines) => Run("<Drawing>" + Styles + Surfaces + "</Drawing>", out output, lines);

        static ComboBox Combo(Form form, string name) => (ComboBox)form.Controls.Find(name, true)[0];

        static void Click(Form form, string name) => ((Button)form.Controls.Find(name, true)[0]).PerformClick();

        /// <summary>Types the text in the combo box's edit box, as a user does (Mono's edit box of it).</summary>
        static void Type(ComboBox combo, string text) =>
            ((Control)typeof(ComboBox).GetField("textbox_ctrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(combo)).Text = text;

        // OK with the styles as the dialog opens.
        static void Ok() => Host.OnForm<SelectSectionViewStyles>(form => Click(form, "ButtonOK"));

        static double Number(XElement element, string name) => double.Parse((string)element.Attribute(name), CultureInfo.InvariantCulture);

        /// <summary>The sections of the surface, in the order of their sample lines, each point "offset:elevation" rounded.</summary>
        static string[][] Sections(XDocument drawing, string surface) =>
            drawing.Root.Elements("Section").Where(s => (string)s.Attribute("SurfaceId") == surface)
                .Select(s => s.Elements("SectionPoint").Select(p => Math.Round(Number(p, "Offset"), 3) + ":" + Math.Round(Number(p, "Elevation"), 3)).ToArray()).ToArray();

        static double[] Stations(XDocument drawing) => drawing.Root.Elements("SampleLine").Select(l => Number(l, "Station")).ToArray();

        // Mode2: the alignment runs from 10,20 to 90,20 and the third point, 30 to its left, sets
        // the left swath; a sample line every 10 from station 0 to 80. The section view style is
        // typed in the dialog.
        [Fact]
        public void ThreePointsGiveSectionsOfThePlaneEveryFrequency()
        {
            Host.OnForm<SelectSectionViewStyles>(form =>
            {
                Type(Combo(form, "ComboSectionViewStyle"), "Road Section");
                Click(form, "ButtonOK");
            });
            XDocument drawing = Run(out string output, "Mode2", "10,20", "50,50", "90,20", "D1", "D1", "10", "");

            XElement alignment = drawing.Root.Elements("Alignment").Single();
            Assert.Equal("10,20 90,20", alignment.Element("Line").Attribute("StartPoint").Value + " " + alignment.Element("Line").Attribute("EndPoint").Value);
            Assert.Equal(Enumerable.Range(0, 9).Select(i => i * 10.0), Stations(drawing));
            Assert.All(drawing.Root.Elements("SampleLine"), l => Assert.Equal("30,0", l.Attribute("LeftSwathWidth").Value + "," + l.Attribute("RightSwathWidth").Value));
            // The plane along each sample line: its ends and where it crosses the triangles' sides
            // (at station 10 the grid line y = 25 among them).
            string[][] sections = Sections(drawing, "D1");
            Assert.Equal(9, sections.Length);
            for (int i = 0; i < 9; i++)
            {
                Assert.Equal("-30:" + Math.Round(Plane(10 + 10 * i, 50), 3), sections[i].First());
                Assert.Equal("0:" + Math.Round(Plane(10 + 10 * i, 20), 3), sections[i].Last());
                Assert.All(sections[i], p => Assert.Equal(Plane(10 + 10 * i, 20 - double.Parse(p.Split(':')[0])), double.Parse(p.Split(':')[1]), 3));
            }
            Assert.Contains("-5:103.25", sections[1]);
            // A view of each sample line in a row beside the fence, with the styles chosen: the
            // first of each list but the view style typed.
            XElement[] views = drawing.Root.Elements("SectionView").ToArray();
            Assert.Equal(drawing.Root.Elements("SampleLine").Select(l => (string)l.Attribute("Handle")), views.Select(v => (string)v.Attribute("SampleLineId")));
            Assert.Equal("120,20,0 180,20,0", string.Join(" ", views.Take(2).Select(v => (string)v.Attribute("Location"))));
            Assert.All(views, v => Assert.Equal("B1 C1", v.Attribute("StyleId").Value + " " + v.Attribute("BandSetStyleId").Value));
            Assert.All(drawing.Root.Elements("Section"), s => Assert.Equal("A2", (string)s.Attribute("StyleId")));
        }

        // Mode3: the fence zigzags from 10,20 to 90,20, 25 to the left and 20 to the right; the
        // left and right surfaces differ, and the views go where the user says.
        [Fact]
        public void MorePointsReachBothSidesAndSampleBothSurfaces()
        {
            Ok();
            XDocument drawing = Run(out string output, "Mode3", "10,20", "40,45", "70,0", "90,20", "", "D1", "D2", "40", "200,300");

            Assert.Contains("Wait while data retrieving! - Mode 3", output);
            Assert.Equal(new[] { 0.0, 40, 80 }, Stations(drawing));
            Assert.All(drawing.Root.Elements("SampleLine"), l => Assert.Equal("25,20", l.Attribute("LeftSwathWidth").Value + "," + l.Attribute("RightSwathWidth").Value));
            string[][] plane = Sections(drawing, "D1"), flat = Sections(drawing, "D2");
            Assert.Equal(new[] { "-25:107.25", "20:105" }, new[] { plane[1].First(), plane[1].Last() });
            Assert.Equal(3, flat.Length);
            Assert.All(flat, s => Assert.Equal(new[] { "-25:90", "20:90" }, new[] { s.First(), s.Last() }));
            Assert.All(flat.SelectMany(s => s), p => Assert.EndsWith(":90", p));
            Assert.Equal(new[] { "200,300,0", "290,300,0", "380,300,0" }, drawing.Root.Elements("SectionView").Select(v => (string)v.Attribute("Location")));
        }

        // A drawing without section styles: the dialog opens with empty lists, and OK names the
        // missing style and ends the command before anything is made.
        [Fact]
        public void StylesTheDrawingLacksMakeNothing()
        {
            string[] listed = null;
            Host.OnForm<SelectSectionViewStyles>(form =>
            {
                listed = new[] { "ComboSectionStyle", "ComboSectionViewStyle", "ComboBandStyleSet" }.SelectMany(c => Combo(form, c).Items.Cast<string>()).ToArray();
                Click(form, "ButtonOK");
            });
            XDocument drawing = Run("<Drawing>" + Surfaces + "</Drawing>", out string output, "Mode2", "10,20", "50,50", "90,20", "D1", "D1", "10", "");

            Assert.Empty(listed);
            Assert.Contains(": NOT FOUND", output);
            Assert.Empty(drawing.Root.Elements().Where(e => new[] { "Alignment", "SampleLineGroup", "SampleLine", "Section", "SectionView" }.Contains(e.Name.LocalName)));
        }

        // A frequency below or at zero is asked again.
        [Fact]
        public void FrequencyThatIsNotPositiveIsAskedAgain()
        {
            Ok();
            XDocument drawing = Run(out string output, "Mode2", "10,20", "50,50", "90,20", "D1", "D1", "-10", "0", "40", "");

            Assert.Contains("Value must be positive.", output);
            Assert.Contains("Value must be nonzero.", output);
            Assert.Equal(new[] { 0.0, 40, 80 }, Stations(drawing));
        }
    }
}
