using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;
using Autodesk.Civil.Custom.Controls;
using ProjectInfo;
using Xunit;

namespace Tests
{
    public class ProjectInfoTests
    {
        const string Dwg = @"C:\Road\a.dwg";

        /// <summary>
        /// Builds and writes a summary as ProjectSummaryReport.CreateXml does: a survey project with
        /// a point, then a drawing with a point, a site with a parcel and an alignment with its
        /// profile, a corridor, two xrefs (the first unresolved, without a file) and no surfaces.
        /// </summary>
        static string WriteSummary()
        {
            ProjectSummary ps = new ProjectSummary();
            XmlDocument xmlDoc = ps.xmlDoc;

            SurveyDatabase surveyDb = new SurveyDatabase(ref xmlDoc, "Proj1", @"C:\Survey\Proj1");
            surveyDb.Zone = "UTM83-10";
            SurveyPointInfo surveyPoint = new SurveyPointInfo(ref xmlDoc, 7, "CP", "P7", 3, 1);
            surveyPoint.Project = "Proj1";
            surveyDb.Points = new List<SurveyPointInfo> { surveyPoint };
            surveyDb.removeEmptyXmlNodes();
            ps.SurveyDatabases = new List<SurveyDatabase> { surveyDb };

            Drawing drawing = new Drawing(ref xmlDoc);
            drawing.Name = Dwg;
            drawing.DrawingUnit = "Meters";

            PointInfo point = new PointInfo(ref xmlDoc);
            point.Number = 1;
            point.Drawing = Dwg;

            ParcelInfo parcel = new ParcelInfo(ref xmlDoc, "Lot 1", "", "Standard", Dwg);
            parcel.Number = 1;
            ProfileInfo profile = new ProfileInfo(ref xmlDoc, "EG", "", "Standard", false, Dwg);
            profile.Type = "Existing Ground";
            CenterlineAlignmentInfo alignment = new CenterlineAlignmentInfo(ref xmlDoc, "Main", "", "Standard", false,
                new List<ProfileInfo> { profile }, new List<ProfileViewInfo>(), new List<SampleLineGroupInfo>(), Dwg);
            alignment.Type = "Centerline";
            SiteInfo site = new SiteInfo(ref xmlDoc, "Site 1", "", "Standard", new List<ParcelInfo> { parcel }, new List<FeatureLineInfo>(), Dwg);
            site.CenterlineAlignments = new List<CenterlineAlignmentInfo> { alignment };
            site.OffsetAlignments = new List<OffsetAlignmentInfo>();
            site.removeEmptyXmlNodes();

            BaselineInfo baseline = new BaselineInfo(ref xmlDoc);
            baseline.AlignmentName = "Main";
            baseline.Regions = new List<BaselineRegionInfo> { new BaselineRegionInfo(ref xmlDoc, "Region 1", "Lane", "0+00.00", "5+00.00") };
            CorridorInfo corridor = new CorridorInfo(ref xmlDoc, "Corridor 1", "", "Standard", Dwg);
            corridor.Baselines = new List<BaselineInfo> { baseline };

            ExternalReferenceInfo unresolved = new ExternalReferenceInfo(ref xmlDoc);
            unresolved.Name = "Old";
            unresolved.Status = "Unresolved";
            ExternalReferenceInfo resolved = new ExternalReferenceInfo(ref xmlDoc);
            resolved.Name = "Base";
            resolved.Status = "Resolved";
            resolved.File = @"C:\Road\base.dwg";

            drawing.Points = new List<PointInfo> { point };
            drawing.Sites = new List<SiteInfo> { site };
            drawing.Corridors = new List<CorridorInfo> { corridor };
            drawing.Surfaces = new List<SurfaceInfo>();
            drawing.Xrefs = new List<ExternalReferenceInfo> { unresolved, resolved };
            drawing.removeEmptyXmlNodes();
            ps.Drawings = new List<Drawing> { drawing };

            ps.removeEmptyXmlNodes();
            ps.ClientCompany = "Client Co";
            ps.File = Path.Combine(Host.Folder, "summary.xml");
            ps.writeXmlFile();
            return ps.File;
        }

        [Fact]
        public void SummaryHoldsTheDrawingsFeaturesAndTheSurveyProject()
        {
            XDocument summary = XDocument.Load(WriteSummary());
            XElement drawing = summary.XPathSelectElement("/ProjectSummary/Drawings[@Count='1']/Drawing[@Name='C:\\Road\\a.dwg'][@DrawingUnit='Meters']");

            Assert.NotNull(drawing);
            Assert.NotNull(drawing.XPathSelectElement("Points[@Count='1']/Point[@Number='1']"));
            Assert.NotNull(drawing.XPathSelectElement("Sites/Site[@Name='Site 1']/Parcels/Parcel[@Name='Lot 1'][@Number='1']"));
            Assert.NotNull(drawing.XPathSelectElement("Sites/Site/CenterlineAlignments/Alignment[@Name='Main']/Profiles/Profile[@Type='Existing Ground']"));
            Assert.NotNull(drawing.XPathSelectElement("Corridors/Corridor/Baselines/Baseline[@AlignmentName='Main']/Regions/BaselineRegion[@Assembly='Lane'][@EndStation='5+00.00']"));
            Assert.Equal(new[] { "Old", "Base" }, drawing.XPathSelectElements("Xrefs[@Count='2']/ExternalReference").Select(x => (string)x.Attribute("Name")));
            // Empty lists leave no section: the drawing's surfaces, the site's feature lines and
            // offset alignments, the alignment's profile views and the summary's shortcut projects.
            Assert.Null(drawing.Element("Surfaces"));
            Assert.Equal(new[] { "Parcels", "CenterlineAlignments" }, drawing.XPathSelectElement("Sites/Site").Elements().Select(e => e.Name.LocalName));
            Assert.Equal(new[] { "Profiles" }, drawing.XPathSelectElement("Sites/Site/CenterlineAlignments/Alignment").Elements().Select(e => e.Name.LocalName));
            Assert.Equal(new[] { "Metadata", "Drawings", "SurveyDatabases" }, summary.Root.Elements().Select(e => e.Name.LocalName));

            Assert.NotNull(summary.XPathSelectElement("/ProjectSummary/SurveyDatabases/SurveyDatabase[@Name='Proj1'][@Path='C:\\Survey\\Proj1'][@Zone='UTM83-10']/Points/SurveyPoint[@Number='7'][@Project='Proj1']"));
        }

        [Fact]
        public void XsltWritesEachSectionAsAHeadedTable()
        {
            string xml = WriteSummary();
            string html = Path.Combine(Host.Folder, "summary.html");

            // As ProjectSummaryReport.CreateHtmlFile does, with the file shipped beside the plug-in.
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(ProjectSummary).Assembly.CodeBase).LocalPath), "ProjectSummary.xslt"));
            xslt.Transform(xml, html);

            string page = Regex.Replace(File.ReadAllText(html), @">\s+<", "><");
            int sections = XDocument.Load(xml).Descendants().Count(e => e.Attribute("Count") != null);
            Assert.Equal(sections + 2, Regex.Matches(page, "<table").Count);
            Assert.Contains("<h2>Client</h2>", page);
            Assert.Contains("<h2>Drawings (1)</h2>", page);
            Assert.Contains("<h2>C:\\Road\\a.dwg - Site 1 - Main - Profiles (1)</h2>", page);
            Assert.Contains("<h2>Proj1 - Points (1)</h2>", page);
            // The columns are every attribute of the list, though the first row lacks File.
            Assert.Contains("<tr><th>Name</th><th>Status</th><th>File</th></tr>" +
                "<tr><td>Old</td><td>Unresolved</td><td></td></tr>" +
                "<tr><td>Base</td><td>Resolved</td><td>C:\\Road\\base.dwg</td></tr>", page);
        }

        [Fact]
        public void TicksCarryToChildrenAndParents()
        {
            // Set up as Form_FolderSelection's tree: a drive, its folders and their drawings; a
            // folder not read yet holds the placeholder "*".
            TriStateTreeView tv = new TriStateTreeView { CheckBoxes = true, CheckedImageIndex = 2, ImageList = new ImageList() };
            for (int i = 0; i < 3; i++)
                tv.ImageList.Images.Add(new System.Drawing.Bitmap(16, 16));
            tv.UncheckedImageIndex = 1;
            tv.UseCustomImages = true;
            TriStateTreeNode drive = new TriStateTreeNode("C:", 4, 4, true);
            TriStateTreeNode roads = new TriStateTreeNode("Roads", 3, 3, true);
            TriStateTreeNode unread = new TriStateTreeNode("Old", 3, 3, true);
            TriStateTreeNode a = new TriStateTreeNode("a.dwg", 5, 5);
            TriStateTreeNode b = new TriStateTreeNode("b.dwt", 6, 6);
            tv.Nodes.Add(drive);
            drive.Nodes.Add(roads);
            drive.Nodes.Add(unread);
            roads.Nodes.Add(a);
            roads.Nodes.Add(b);
            TreeNode placeholder = unread.Nodes.Add("*");
            List<string> ticked = new List<string>();
            tv.AfterCheck += (s, e) => ticked.Add(e.Node.Text);

            a.Checked = true;
            Assert.Equal(new[] { CheckState.Indeterminate, CheckState.Indeterminate }, new[] { roads.CheckState, drive.CheckState });

            b.Checked = true;
            Assert.Equal(new[] { CheckState.Checked, CheckState.Indeterminate }, new[] { roads.CheckState, drive.CheckState });

            unread.Checked = true;
            Assert.Equal(CheckState.Checked, drive.CheckState);

            // A partly ticked child makes its parent partly ticked, and ticking a partly ticked
            // node ticks everything under it.
            a.Checked = false;
            Assert.Equal(new[] { CheckState.Indeterminate, CheckState.Indeterminate }, new[] { roads.CheckState, drive.CheckState });
            drive.Checked = true;
            Assert.Equal(new[] { CheckState.Checked, CheckState.Checked }, new[] { roads.CheckState, a.CheckState });
            Assert.True(placeholder.Checked);

            drive.Checked = false;
            Assert.Equal(new[] { CheckState.Unchecked, CheckState.Unchecked, CheckState.Unchecked }, new[] { roads.CheckState, a.CheckState, unread.CheckState });
            Assert.False(placeholder.Checked);

            // Only the node ticked raises AfterCheck: the dialog keeps its folder from it.
            Assert.Equal(new[] { "a.dwg", "b.dwt", "Old", "a.dwg", "C:", "C:" }, ticked);
        }
    }
}
