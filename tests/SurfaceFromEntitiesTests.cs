using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Civil.Custom;
using Autodesk.Civil.Custom.Utilities;
using Autodesk.Civil.DatabaseServices;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    public class SurfaceFromEntitiesTests
    {
        // A ridge breakline at 120 between two contours at 110 (a polyline and a 2D polyline), a line
        // at 118 between the first contour and the ridge, and corner points at 100.
        const string Site =
            "<SurfaceStyle Handle='A1' Name='Contours' /><SurfaceStyle Handle='A2' Name='Border' />" +
            "<DBPoint Layer='SPOT' Position='0,0,100' /><DBPoint Layer='SPOT' Position='100,0,100' />" +
            "<DBPoint Layer='SPOT' Position='0,100,100' /><DBPoint Layer='SPOT' Position='100,100,100' />" +
            "<Polyline3d Layer='RIDGE' Vertices='50,10,120 50,90,120' />" +
            "<Polyline Layer='CONTOUR' Elevation='110' Vertices='20,10 20,90' />" +
            "<Polyline2d Layer='CONTOUR' Elevation='110' Vertices='80,10 80,90' />" +
            "<Line Layer='EDGE' StartPoint='35,20,118' EndPoint='35,80,118' />";

        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        /// <summary>Ticks the grid's rows of the layer and gives them the description or file name.</summary>
        static void Tick(Form form, string grid, string layer, string name)
        {
            foreach (DataGridViewRow row in ((DataGridView)Find(form, grid)).Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells[1].Value == layer))
            {
                row.Cells[0].Value = true;
                row.Cells[grid == "m_dgvPoints" ? "m_colFile_Pts" : "m_colDesc_Lw"].Value = name;
            }
        }

        /// <summary>
        /// Opens the drawing and starts the dialog as its command will; the action sets the dialog,
        /// then Import is clicked and the dialog closed. Gives the drawing saved afterwards, read
        /// anew, and the text of the message box Import showed, if any. The last action, if any,
        /// sees the dialog after Import.
        /// </summary>
        static Autodesk.AutoCAD.DatabaseServices.Database Import(string drawing, Action<Form> set, out string message, Action<Form> after = null)
        {
            Host.Open("<Drawing>" + drawing + "</Drawing>");
            string shown = null;
            bool open = true;
            Host.OnForm<SurfaceFromEntities>(form =>
            {
                set(form);
                Host.OnForm(f => open && f.GetType().Name == "MessageBoxForm", box => { shown = Host.MessageText(box); box.Close(); });
                ((Button)Find(form, "m_btnImport")).PerformClick();
                after?.Invoke(form);
                form.Close();
            });
            Host.Command("AeccCreateSurfaceFromEntities");
            open = false;
            message = shown;
            string saved = Path.Combine(Host.Folder, "surface.xml");
            CadHost.DrawingFile.Write(AcadApp.DocumentManager.MdiActiveDocument.Database, saved);
            return CadHost.DrawingFile.Read(saved);
        }

        static TinSurface Surface(Autodesk.AutoCAD.DatabaseServices.Database db) => db.m_objects.OfType<TinSurface>().Single();

        static double[] Elevations(TinSurface surface, params double[] xy) =>
            Enumerable.Range(0, xy.Length / 2).Select(i => surface.Triangulation.ElevationAt(xy[2 * i], xy[2 * i + 1])).ToArray();

        [Fact]
        public void ImportBuildsANewSurfaceFromTheTickedLayers()
        {
            TinSurface surface = Surface(Import(Site, form =>
            {
                Find(form, "txt_Create").Text = "EG";
                Find(form, "cmb_SurfaceStyle").Text = "Border";
                Find(form, "txtSurfaceDesc").Text = "from entities";
                Tick(form, "m_dgvLinework", "RIDGE", "ridge");
                Tick(form, "m_dgvLinework", "CONTOUR", "contours");
                Tick(form, "m_dgvLinework", "EDGE", "edge");
                Tick(form, "m_dgvPoints", "SPOT", null);
            }, out string message));

            Assert.Null(message);
            Assert.Equal("EG", surface.Name);
            Assert.Equal("from entities", surface.Description);
            Assert.Equal("A2", surface.StyleId.Handle.ToString());
            // A point, the ridge, each contour and the line.
            Assert.Equal(new[] { 100, 120, 110, 110, 118.0 }, Elevations(surface, 0, 0, 50, 50, 20, 50, 80, 50, 35, 50), new Close(1e-6));
        }

        // The existing surface's points stay; the combo lists the surface once after the import.
        [Fact]
        public void ImportAddsToAnExistingSurface()
        {
            string[] listed = null;
            TinSurface surface = Surface(Import(
                "<TinSurface Name='EG'><Point Location='0,0,100' /><Point Location='100,0,100' /><Point Location='0,100,100' /><Point Location='100,100,100' /></TinSurface>" +
                "<Polyline3d Layer='RIDGE' Vertices='50,10,120 50,90,120' />", form =>
            {
                ((RadioButton)Find(form, "rbtn_Existing")).Checked = true;
                Tick(form, "m_dgvLinework", "RIDGE", "ridge");
            }, out string message, form => listed = ((ComboBox)Find(form, "cmb_Existing")).Items.Cast<string>().ToArray()));

            Assert.Null(message);
            Assert.Equal(new[] { 100, 120.0 }, Elevations(surface, 0, 0, 50, 50), new Close(1e-6));
            Assert.Equal(new[] { "EG" }, listed);
        }

        // Each layer's point data goes to its "Y X Z" file beside the drawing, which the surface reads.
        [Fact]
        public void PointFilesBesideTheDrawingFeedTheSurface()
        {
            TinSurface surface = Surface(Import(
                "<DBPoint Layer='SPOT' Position='10,0,10' /><DBText Layer='TEXT' Position='100,0,20' /><BlockReference Layer='TREE' Name='tree' Position='0,100,30' />", form =>
            {
                Find(form, "txt_Create").Text = "EG";
                ((CheckBox)Find(form, "m_chkCreatePointFiles")).Checked = true;
                Tick(form, "m_dgvPoints", "SPOT", "spot");
                Tick(form, "m_dgvPoints", "TEXT", "text");
                Tick(form, "m_dgvPoints", "TREE", "tree");
            }, out string message));

            Assert.Null(message);
            Assert.Equal(new[] { "0 10 10" }, File.ReadAllLines(Path.Combine(Host.Folder, "spot_Points.pts")));
            Assert.Equal(new[] { "0 100 20" }, File.ReadAllLines(Path.Combine(Host.Folder, "text_Text.pts")));
            Assert.Equal(new[] { 10, 20, 30, 15.0 }, Elevations(surface, 10, 0, 100, 0, 0, 100, 55, 0), new Close(1e-6));
        }

        // The drawing's create-surface settings tick both limits: the point below 60 and the one
        // above 150 are left out, also when the saved drawing is read again.
        [Fact]
        public void ElevationsOutsideTheSettingsLimitsAreLeftOut()
        {
            TinSurface surface = Surface(Import(
                "<AmbientSettings><CreateSurface ExcludeElevationsLessThan='True' ElevationLessThan='60' ExcludeElevationsGreaterThan='True' ElevationGreaterThan='150' /></AmbientSettings>" +
                "<DBPoint Layer='SPOT' Position='0,0,100' /><DBPoint Layer='SPOT' Position='100,0,100' /><DBPoint Layer='SPOT' Position='0,100,100' />" +
                "<DBPoint Layer='SPOT' Position='100,100,100' /><DBPoint Layer='SPOT' Position='50,50,200' /><DBPoint Layer='SPOT' Position='150,50,50' />", form =>
            {
                Find(form, "txt_Create").Text = "EG";
                Tick(form, "m_dgvPoints", "SPOT", null);
            }, out string message));

            Assert.Null(message);
            Assert.Equal(new[] { 100, double.NaN }, Elevations(surface, 50, 50, 150, 50));
        }

        // With no rows ticked: a missing name and a minimum above the maximum are refused, leaving
        // the drawing without a surface; otherwise the new surface is made, empty.
        [Theory]
        [InlineData("", null, "SurfaceFromEntities_Msg_NoSurfaceName", 0)]
        [InlineData("EG", "160", "Str_Msg_MinZGreaterThanMaxZ", 0)]
        [InlineData("EG", null, null, 1)]
        public void ImportWithoutRowsOrName(string name, string minimum, string messageKey, int surfaces)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = Import(Site, form =>
            {
                Find(form, "txt_Create").Text = name;
                if (minimum != null)
                {
                    ((CheckBox)Find(form, "m_chkApplyMinZ")).Checked = true;
                    ((CheckBox)Find(form, "m_chkApplyMaxZ")).Checked = true;
                    Find(form, "m_tbMinZ").Text = minimum;
                    Find(form, "m_tbMaxZ").Text = "150";
                }
            }, out string message);

            Assert.Equal(messageKey == null ? null : LocalizedStrings.ResourceManager.GetString(messageKey), message);
            Assert.Equal(surfaces, db.m_objects.OfType<TinSurface>().Count());
            Assert.All(db.m_objects.OfType<TinSurface>(), s => Assert.Empty(s.Triangulation.Triangles));
        }
    }
}
