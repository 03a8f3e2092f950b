/*
 * Tests the export utilities: saving a drawing database in each drawing version, listing a
 * folder's drawings with or without its subfolders, exploding the references of named xrefs and
 * their bound blocks, and detaching xrefs. Drawings are the host's XML text, so the save and
 * explode tests check their results by loading the written file as XML. The tests share the
 * process-wide Host folder, and all but the first two work on the host's active document.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.AeccExportToDwgDgn.Source;
using Autodesk.Civil.AeccExportToDwgDgn.ViewModel;
using Xunit;

namespace Tests
{
    public class ExportUtilsTests
    {
        [Fact]
        public void SaveToDwgWritesTheDrawingInEachVersionAndRefusesAnUnknownOne()
        {
            Database db = Utils.GetDbByReadDwgFile(Host.Write("site.dwg", "<Drawing><Line Handle='1A' EndPoint='1,0,0' /></Drawing>"));
            // Each version to save in, with the Version attribute the written file's root must
            // carry; Current is expected to write the same stamp as AutoCAD2013.
            var versions = new Dictionary<ViewModelEnum.DwgVersion, string>
            {
                { ViewModelEnum.DwgVersion.Current, "AC1027" },
                { ViewModelEnum.DwgVersion.AutoCAD2013, "AC1027" },
                { ViewModelEnum.DwgVersion.AutoCAD2010, "AC1024" },
                { ViewModelEnum.DwgVersion.AutoCAD2007, "AC1021" },
                { ViewModelEnum.DwgVersion.AutoCAD2004, "AC1800" },
                { ViewModelEnum.DwgVersion.AutoCAD2000, "AC1015" }
            };
            foreach (var version in versions)
            {
                // The enum name makes the file name, one file per version, so no save overwrites
                // another's.
                string file = Path.Combine(Host.Folder, version.Key + ".dwg");
                Assert.True(Utils.SaveToDwg(db, file, version.Key));
                XDocument saved = XDocument.Load(file);
                Assert.Equal(version.Value, (string)saved.Root.Attribute("Version"));
                // The line's handle 1A must survive every save, not only the version stamp.
                Assert.Equal("1A", (string)saved.Root.Element("Line").Attribute("Handle"));
            }

            string unknown = Path.Combine(Host.Folder, "unknown.dwg");
            // 99 names none of the versions above, so the save must report failure and leave no
            // file behind.
            Assert.False(Utils.SaveToDwg(db, unknown, (ViewModelEnum.DwgVersion)99));
            Assert.False(File.Exists(unknown));
        }

        [Fact]
        public void GetAllDrawingsInFolderFindsTheDrawingsOfTheFolderAndOfItsSubfolders()
        {
            // Parent is the drawings folder, which now holds the empty sub folder.
            string folder = Directory.CreateDirectory(Path.Combine(Host.Folder, "drawings", "sub")).Parent.FullName;
            foreach (string name in new[] { "a.dwg", "notes.txt", "sub/b.dwg" })
                File.WriteAllText(Path.Combine(folder, name), Host.Empty);

            bool selectAnotherSourceFolder = false;
            List<string> top = Utils.GetAllDrawingsInFolder(folder, false, ref selectAnotherSourceFolder);
            List<string> all = Utils.GetAllDrawingsInFolder(folder, true, ref selectAnotherSourceFolder);

            // Substring drops the folder and its separator, leaving paths relative to it;
            // notes.txt is never listed, and sub/b.dwg only when subfolders are asked for.
            Assert.Equal(new[] { "a.dwg" }, top.Select(f => f.Substring(folder.Length + 1)));
            // Sorted so the check doesn't depend on the order the recursive listing returns.
            Assert.Equal(new[] { "a.dwg", "sub/b.dwg" }, all.Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f));
            // Finding drawings leaves the flag false.
            Assert.False(selectAnotherSourceFolder);
        }

        // An xref's block and the block its bind made ("site_1") are exploded at their positions;
        // another block's reference stays.
        [Fact]
        public void ExplodeXrefBlockReferencesExplodesTheXrefAndItsBoundBlockOnly()
        {
            Host.Open("<Drawing><Block Name='site'><Line EndPoint='1,0,0' /></Block><Block Name='site_1'><Line EndPoint='0,1,0' /></Block>" +
                "<Block Name='other'><Line EndPoint='1,1,0' /></Block><BlockReference Name='site' Position='10,0,0' />" +
                "<BlockReference Name='site_1' Position='20,0,0' /><BlockReference Name='other' Position='30,0,0' /></Drawing>");

            Utils.ExplodeXrefBlockRefernces(new List<string> { "site" });

            string file = Path.Combine(Host.Folder, "exploded.xml");
            // Saving the active drawing writes its XML, so the exploded result can be read back.
            Application.DocumentManager.MdiActiveDocument.Database.SaveAs(file, DwgVersion.AC1027);
            XDocument drawing = XDocument.Load(file);
            Assert.Equal(new[] { "other" }, drawing.Root.Elements("BlockReference").Select(r => (string)r.Attribute("Name")));
            // The site block's line from the origin to 1,0,0, placed at 10,0,0, becomes 10,0,0 to
            // 11,0,0; site_1's line to 0,1,0, placed at 20,0,0, becomes 20,0,0 to 20,1,0. The
            // other block's line stays inside its block, so only two lines are drawn.
            Assert.Equal(new[] { new double[] { 10, 0, 0, 11, 0, 0 }, new double[] { 20, 0, 0, 20, 1, 0 } }, Host.Lines(drawing));
        }

        // Detach passes an xref that is no .dwg file and detaches the drawing after it; a detach
        // that never ends is stopped after ten seconds.
        [Fact]
        public void DetachXrefsDetachesTheDwgXrefsOnly()
        {
            Host.Open("<Drawing><Block Name='plan' PathName='plan.dxf' /><Block Name='site' PathName='site.dwg' />" +
                "<BlockReference Name='plan' /><BlockReference Name='site' /></Drawing>");

            // Detach runs on its own thread so a hung detach can be bounded: Join waits 10000 ms,
            // and the thread is aborted if it hasn't ended by then.
            Thread detach = new Thread(() => Utils.HandleXrefs(ViewModelEnum.XREFOption.Detach));
            detach.Start();
            if (!detach.Join(10000))
                detach.Abort();

            XrefGraph graph = Application.DocumentManager.MdiActiveDocument.Database.GetHostDwgXrefGraph(true);
            // Node 0 of the graph is the host drawing itself, so the xrefs start at index 1; only
            // plan, whose path is a .dxf, is left.
            Assert.Equal(new[] { "plan" }, Enumerable.Range(1, graph.NumNodes - 1).Select(i => graph.GetXrefNode(i).Name));
        }
    }
}
