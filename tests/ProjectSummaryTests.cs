using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Civil.Custom;
using Xunit;

namespace Tests
{
    public class ProjectSummaryTests
    {
        // tests/data/summary/Road: the project's drawings a.dwg (the design: a point of each kind of
        // feature) and b.dwg (the alignment Main and its profile FG taken from shortcuts, the
        // corridors Shared, a reference, and Local, the xrefs base (to a.dwg), old (no file) and
        // topo (unloaded)), and its shortcut files of Main and FG. The survey database is
        // tests/data/survey's Site, beside Boundary.
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        static readonly string Road = Path.Combine(Data, "summary", "Road");

        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        // The node at the path of node texts, each node expanded to list the next.
        static TreeNode Node(TreeView tree, string path)
        {
            TreeNode node = null;
            foreach (string text in path.Split(tree.PathSeparator[0]))
            {
                node?.Expand();
                node = (node?.Nodes ?? tree.Nodes).Cast<TreeNode>().First(n => n.Text == text);
            }
            return node;
        }

        /// <summary>
        /// Starts the report through its command, ticks the features, the Road folder, the survey
        /// database Site when asked and every shortcut file, writes the summary with OK, then
        /// cancels the dialog; gives the XML.
        /// </summary>
        static XElement Summary(bool database, params string[] features)
        {
            string xml = Path.Combine(Host.Folder, "summary.xml");
            File.Delete(xml);
            Host.Open("<Drawing><AmbientSettings><Survey WorkingFolder='" + Path.Combine(Data, "survey") + "' /></AmbientSettings></Drawing>");
            Host.OnForm<FolderSelection>(form =>
            {
                foreach (string feature in features)
                    Node((TreeView)Find(form, "m_tvFeatures"), feature).Checked = true;
                Node((TreeView)Find(form, "m_tv"), Road).Checked = true;
                CheckedListBox databases = (CheckedListBox)Find(form, "m_clbDatabases");
                databases.SetItemChecked(databases.Items.IndexOf(Path.Combine(Data, "survey", "Site", "project.xml")), database);
                Find(form, "m_txtShortcuts").Text = Path.GetDirectoryName(Road);
                CheckedListBox shortcuts = (CheckedListBox)Find(form, "m_clbShortcuts");
                for (int i = 0; i < shortcuts.Items.Count; i++)
                    shortcuts.SetItemChecked(i, true);
                Find(form, "m_txtXmlFile").Text = xml;
                Find(form, "m_txtHtmlFile").Text = Path.Combine(Host.Folder, "summary.html");
                ((Button)Find(form, "m_btnOK")).PerformClick();
                ((Button)Find(form, "m_btnCancel")).PerformClick();
            });
            Command();
            return XElement.Load(xml);
        }

        // Runs the report's command, its message boxes (the host can't open the HTML) closed.
        static void Command()
        {
            EventHandler close = (s, e) => System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")?.Close();
            System.Windows.Forms.Application.Idle += close;
            try
            {
                Host.Command("AeccReportProjectSummary");
            }
            finally
            {
                System.Windows.Forms.Application.Idle -= close;
            }
        }

        static XElement Drawing(XElement summary, string name) =>
            summary.Element("Drawings").Elements("Drawing").Single(d => (string)d.Attribute("Name") == Path.Combine(Road, name));

        // The names of an element's lists, the elements with a Count.
        static string[] Sections(XElement element) => element.Elements().Where(e => e.Attribute("Count") != null).Select(e => e.Name.LocalName).ToArray();

        static string[] Names(XElement list) => list.Elements().Select(e => (string)e.Attribute("Name")).ToArray();

        // ---- The job ----

        [Fact]
        public void ProjectSummaryReportsTheDrawingsSurveyDatabaseAndShortcutsOnDisk()
        {
            XElement summary = Summary(true, "SURVEY_DATABASES", "DRAWINGS", "DATA_SHORTCUTS");

            XElement a = Drawing(summary, "a.dwg");
            Assert.Equal("METERS", (string)a.Attribute("DrawingUnit"));
            Assert.Equal("UTM83-10", (string)a.Attribute("CoordinateZone"));
            Assert.Equal(new[] { "CenterlineAlignments", "Assemblies", "Corridors", "Intersections", "PipeNetworks", "PointGroups", "Points", "Catchments",
                "Sites", "Surfaces", "SurveyFigures", "SurveyNetworks", "ViewFrameGroups", "PointClouds", "CustomProperties" }, Sections(a));
            Assert.Equal(new[] { "Profiles", "ProfileViews", "SampleLineGroups" }, Sections(a.Element("CenterlineAlignments").Element("Alignment")));
            Assert.Equal(new[] { "Parcels", "FeatureLines" }, Sections(a.Element("Sites").Element("Site")));
            Assert.Equal(new[] { "Basic", "Elevation" }, new[] { "Style", "LabelStyle" }.Select(s => (string)a.Element("Points").Element("Point").Attribute(s)));
            Assert.Equal("Lane", (string)a.Descendants("BaselineRegion").Single().Attribute("Assembly"));
            XElement pipe = a.Descendants("Pipe").Single();
            Assert.Equal(new[] { "MH-1", "MH-2" }, new[] { (string)pipe.Attribute("StartStructure"), (string)pipe.Attribute("EndStructure") });
            Assert.Equal(new[] { "Crown", "ETW,EOP" }, a.Descendants("Subassembly").Single().Element("Points").Elements().Select(p => (string)p.Attribute("Codes")));
            Assert.Equal(new[] { "Scan 1", "" }, Names(a.Element("PointClouds")));

            XElement b = Drawing(summary, "b.dwg");
            Assert.Equal(new[] { "CenterlineAlignments", "Corridors", "Xrefs" }, Sections(b));

            XElement site = summary.Element("SurveyDatabases").Elements("SurveyDatabase").Single(d => (string)d.Attribute("Name") == "Site");
            Assert.Equal(8, site.Element("Points").Elements().Count());
            Assert.Equal(3, site.Element("Figures").Elements().Count());

            XElement project = summary.Element("ShortcutProjects").Element("ShortcutProject");
            Assert.Equal(new[] { "Road", "Road widening" }, new[] { (string)project.Attribute("Name"), (string)project.Attribute("Description") });
            Assert.Equal(new[] { Path.Combine(Road, "b.dwg") }, project.Descendants("ConsumerDrawing").Select(c => (string)c.Attribute("Name")).Distinct());

            string html = File.ReadAllText(Path.Combine(Host.Folder, "summary.html"));
            Assert.Contains("<h2>" + Path.Combine(Road, "a.dwg") + " - PipeNetworks (1)</h2>", html);
            Assert.Contains(" - PointGroups (", html);
            Assert.DoesNotContain(" - PointGroup (", html);
        }

        // ---- The rules ----

        [Fact]
        public void FeaturesCorridorsXrefsAndShortcutProfiles()
        {
            XElement summary = Summary(false, @"DRAWINGS\EXTERNAL_REFERENCES", @"DRAWINGS\CORRIDORS", @"DRAWINGS\ALIGNMENTS\PROFILES", "DATA_SHORTCUTS");

            // Features unticked leave their sections out (custom properties are always read); a partly
            // ticked parent still counts.
            Assert.Null(summary.Element("SurveyDatabases"));
            Assert.Equal(new[] { "CenterlineAlignments", "Corridors", "CustomProperties" }, Sections(Drawing(summary, "a.dwg")));
            XElement b = Drawing(summary, "b.dwg");
            Assert.Equal(new[] { "CenterlineAlignments", "Corridors", "Xrefs" }, Sections(b));
            Assert.Equal(new[] { "Profiles" }, Sections(b.Element("CenterlineAlignments").Element("Alignment")));

            // A referenced corridor is skipped, and the next one kept.
            Assert.Equal(new[] { "Local" }, Names(b.Element("Corridors")));

            // Each xref's status; a resolved one's file.
            Assert.Equal(new[] { "base RESOLVED", "old FILE NOT FOUND", "topo UNLOADED" },
                b.Element("Xrefs").Elements().Select(x => x.Attribute("Name").Value + " " + x.Attribute("Status").Value));
            Assert.Equal(Path.Combine(Road, "a.dwg"), (string)b.Element("Xrefs").Element("ExternalReference").Attribute("File"));

            // The shortcut alignment holds the profile whose parent it is.
            XElement alignment = summary.Element("ShortcutProjects").Element("ShortcutProject").Element("CenterlineAlignments").Element("Alignment");
            Assert.Equal("Main", (string)alignment.Attribute("Name"));
            Assert.Equal(new[] { "FG" }, Names(alignment.Element("Profiles")));
        }

        // A ticked folder's subfolder removed before OK is passed over; the next one is still read.
        [Fact]
        public void AFolderGoneBeforeOkLeavesTheNextOneListed()
        {
            string jobs = Directory.CreateDirectory(Path.Combine(Host.Folder, "Jobs")).FullName;
            foreach (string name in new[] { "p", "q", "r" })
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(jobs, name)).FullName, name + ".dwg"), Host.Empty);
            System.Collections.Generic.List<string> drawings = null;
            Host.Open(Host.Empty);
            Host.OnForm<FolderSelection>(form =>
            {
                TreeNode node = Node((TreeView)Find(form, "m_tv"), jobs);
                node.Expand();
                node.Checked = true;
                Directory.Delete(Path.Combine(jobs, "q"), true);
                Find(form, "m_txtXmlFile").Text = Path.Combine(Host.Folder, "jobs.xml");
                Find(form, "m_txtHtmlFile").Text = Path.Combine(Host.Folder, "jobs.html");
                ((Button)Find(form, "m_btnOK")).PerformClick();
                drawings = form.Drawings;
                ((Button)Find(form, "m_btnCancel")).PerformClick();
            });
            Command();

            Assert.Equal(new[] { Path.Combine(jobs, "p", "p.dwg"), Path.Combine(jobs, "r", "r.dwg") }, drawings.OrderBy(d => d));
        }
    }
}
