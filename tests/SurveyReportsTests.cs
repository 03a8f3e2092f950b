/*
 * Tests for the survey report dialogs. `Report` opens a drawing whose settings point at the sample
 * data folder and project, and queues the report path as the first command-line answer. It
 * registers a handler that clicks the ... button, runs the test's setup, then clicks Create and
 * Done before issuing the command. The written HTML is flattened to lines, with cells separated by
 * tabs; a null result means no file was written. `Table` cuts the lines down to one table, `Tick`
 * adds optional columns, and `Figures` reduces a node report to its figure names for the filter
 * tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Civil.Custom;
using Autodesk.Civil.Custom.Controls;
using Autodesk.Civil.Custom.Utilities;
using Xunit;

namespace Tests
{
    public class SurveyReportsTests
    {
        // tests/data/survey: the projects Boundary (empty) and Site: eight points kept in metres and
        // shown in feet (point 1 at N 1000, E 2000, Z 100), two networks, the figures EP1
        // (breakline, points 3-4), BLDG1 (closed lot line, points 5-7) and FENCE2 (point 2 and a
        // node of its own).
        static readonly string Survey = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "survey");

        /// <summary>
        /// An empty project gives a drawing with no survey project open, which the Done test relies
        /// on.
        /// </summary>
        static string Drawing(string content = "", string project = "Site") =>
            "<Drawing><AmbientSettings><Survey WorkingFolder='" + Survey + "' Project='" + project + "' /></AmbientSettings>" + content + "</Drawing>";

        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        static void Click(Form form, string name) => ((Button)Find(form, name)).PerformClick();

        static void Check(Form form, string name) => ((CheckBox)Find(form, name)).Checked = true;

        /// <summary>
        /// Starts the dialog through its command (its columns as they come), runs the action on it,
        /// picks the report file with the output panel's ... button, clicks Create and Done, and
        /// gives the report's lines, cells tab-separated.
        /// The lines are the command line's answers after the file's.
        /// </summary>
        static string[] Report<T>(string command, Action<T> setUp, string drawing = null, params string[] lines) where T : Form
        {
            string path = Path.Combine(Host.Folder, "survey.html");
            // Deleting first keeps a report left by an earlier test from being read. A missing
            // file later means Create wrote nothing.
            File.Delete(path);
            // btnOpen is clicked before anything else, so it takes the path as the first answer.
            // Later prompts, such as an object pick, get the remaining lines.
            Host.Open(drawing ?? Drawing(), new[] { path }.Concat(lines).ToArray());
            Host.OnForm<T>(form =>
            {
                Click(form, "btnOpen");
                setUp(form);
                Click(form, "btnCreateReport");
                Click(form, "btnDone");
            });
            Host.Command(command);
            if (!File.Exists(path))
                return null;
            // Each cell end becomes a tab, so `<td>1</td><td>CP</td></tr>` turns into "1\tCP\t"
            // before the row break.
            string html = Regex.Replace(File.ReadAllText(path), @"</t[hd]>\s*", "\t");
            // Breaks, row ends, rules, headings and paragraph ends start new lines. Other tags are
            // stripped, entities are left as written, and `Trim` drops edge whitespace, including
            // the trailing tabs of empty last cells. Blank lines are dropped.
            return Regex.Replace(html, @"<br */?>|</tr>|<hr */?>|</h\d>|</p>", "\n").Split('\n')
                .Select(l => Regex.Replace(l, "<[^>]+>", "").Trim()).Where(l => l.Length > 0).ToArray();
        }

        // The lines from the first table's title row on.
        static string[] Table(string[] report, string title) => report.SkipWhile(r => !r.StartsWith(title)).ToArray();

        static void Tick(Form form, params string[] columns)
        {
            // The OR keeps columns already ticked and adds those whose name, in cell 2, is listed.
            foreach (DataGridViewRow row in ((ReportSettings)Find(form, "m_rs")).Dgv.Rows)
                row.Cells[0].Value = (bool)row.Cells[0].Value || columns.Contains((string)row.Cells[2].Value);
        }

        // ---- The jobs ----

        [Fact]
        public void SurveyPointReportWritesEveryPointOfTheCurrentProject()
        {
            string[] projects = null;
            string[] report = Report<SurveyPointReport>("AeccReportSurveyPoints", form =>
            {
                ComboBox combo = (ComboBox)Find(form, "cmbSurveyDatabase");
                // The selected item is appended after the items, so the expected "Site" twice
                // shows the current project is preselected.
                projects = combo.Items.Cast<string>().Concat(new[] { (string)combo.SelectedItem }).ToArray();
            });

            Assert.Equal(new[] { "Boundary", "Site", "Site" }, projects);
            Assert.Equal(new[]
            {
                "Number\tNorthing\tEasting\tElevation\tDescription",
                "1\t1000.0000\t2000.0000\t100.000\tCP",
                "2\t1100.0000\t2000.0000\t101.000\tCP",
                "3\t1020.0000\t2010.0000\t100.066\tEP",
                "4\t1040.0000\t2010.0000\t100.394\tEP",
                "5\t1050.0000\t2020.0000\t101.378\tBLDG",
                "6\t1050.0000\t2040.0000\t101.378\tBLDG",
                "7\t1070.0000\t2040.0000\t101.378\tBLDG",
                "8\t1080.0000\t1990.0000\t\tTREE",
            }, Table(report, "Number"));
        }

        [Fact]
        public void SurveyFiguresWritesTheNodesOfEachFigure()
        {
            // The empty setup reports every figure of the current project.
            string[] report = Report<SurveyFigures>("AeccReportSurveyFigureNode", form => { });

            Assert.Equal(new[]
            {
                "Survey Project:  Site",
                "Figure Name:  EP1",
                "Node Number\tPoint Number\tPoint Name\tNorthing\tEasting\tElevation\tPoint Description",
                "1\t3\t\t1020.0000\t2010.0000\t100.066\tEP",
                "2\t4\t\t1040.0000\t2010.0000\t100.394\tEP",
                "Figure Name:  BLDG1",
                "Node Number\tPoint Number\tPoint Name\tNorthing\tEasting\tElevation\tPoint Description",
                "1\t5\t\t1050.0000\t2020.0000\t101.378\tBLDG",
                "2\t6\t\t1050.0000\t2040.0000\t101.378\tBLDG",
                "3\t7\t\t1070.0000\t2040.0000\t101.378\tBLDG",
                "Figure Name:  FENCE2",
                "Node Number\tPoint Number\tPoint Name\tNorthing\tEasting\tElevation\tPoint Description",
                "1\t2\tCP2\t1100.0000\t2000.0000\t101.000\tCP",
                "2\t0\t\t1100.0000\t2100.0000\t100.000",
            }, Table(report, "Survey Project"));
        }

        [Fact]
        public void SurveyFigureReportWritesARowPerFigure()
        {
            // Ticked columns are added after the default ones; figures lacking a value end early
            // once trailing tabs are trimmed.
            string[] report = Report<SurveyFigureReport>("AeccReportSurveyFigure", form => Tick(form, "state", "Owner"));

            Assert.Equal(new[]
            {
                "Survey Project\tFigure Name\tSite\tStyle\tLayer\tBreakline\tLot Line\tClosed\tNodes\tstate\tOwner",
                "Site\tEP1\tSite 1\tEdge\tV-EDGE\tYes\tNo\tNo\t2",
                "Site\tBLDG1\tSite 1\tBuilding\tV-BLDG\tNo\tYes\tYes\t3\t\tCity",
                "Site\tFENCE2\tSite 2\tFence\tV-FENCE\tNo\tNo\tNo\t2\tproposed",
            }, Table(report, "Survey Project"));
        }

        // ---- The rules ----

        // Latitude and the properties point 8 lacks stay empty, and its Crew Chief stays in its
        // column; "state" has no display name, so its column is its XML name.
        [Fact]
        public void APointWithoutAValueGetsAnEmptyCell()
        {
            // Row index equals point number, because `table[0]` is the header row.
            string[] report = Report<SurveyPointReport>("AeccReportSurveyPoints", form => Tick(form, "Latitude", "Survey Type", "state", "Crew Chief"));

            string[] table = Table(report, "Number");
            Assert.Equal("Number\tNorthing\tEasting\tElevation\tDescription\tLatitude\tSurvey Type\tstate\tCrew Chief", table[0]);
            // The latitude's entities stay as written because only tags are removed from the HTML.
            Assert.Equal("1\t1000.0000\t2000.0000\t100.000\tCP\t40&#176;30&#39;0&quot; N\tcontrol\texisting\tJS", table[1]);
            Assert.Equal("3\t1020.0000\t2010.0000\t100.066\tEP", table[3]);
            // Point 8 has no elevation, a blank latitude and no Survey Type or "state", yet "AB"
            // still sits in the Crew Chief column.
            Assert.Equal("8\t1080.0000\t1990.0000\t\tTREE\t \t\t\tAB", table[8]);
        }

        [Fact]
        public void DoneClosesTheProjectTheDialogOpenedAndReopensTheOneOpenBefore()
        {
            // No project is open beforehand. Afterwards there still is none, so the project the
            // dialog opened was closed again.
            Report<SurveyPointReport>("AeccReportSurveyPoints", form => ((ComboBox)Find(form, "cmbSurveyDatabase")).SelectedItem = "Site", Drawing(project: ""));
            Assert.Null(C3DCOM.AeccSurveyDoc.CurrentProject);

            // Site is open by default; after choosing Boundary and Done, Site is current again.
            Report<SurveyFigureReport>("AeccReportSurveyFigure", form => ((ComboBox)Find(form, "cmbSurveyDatabase")).SelectedItem = "Boundary");
            Assert.Equal("Site", C3DCOM.AeccSurveyDoc.CurrentProject.Name);
        }

        static string[] Figures(Action<SurveyFigures> setUp, string drawing = null, params string[] lines) =>
            Report<SurveyFigures>("AeccReportSurveyFigureNode", setUp, drawing, lines).Where(l => l.StartsWith("Figure Name")).Select(l => l.Substring(14)).ToArray();

        [Fact]
        public void FigureFiltersNarrowTheNodeReport()
        {
            // Names: a list of patterns.
            Assert.Equal(new[] { "EP1", "FENCE2" }, Figures(form =>
            {
                Check(form, "chkFilterNames");
                // The expected EP1 shows "ep*" matching regardless of case. "*2" matches FENCE2.
                Find(form, "txtFigureNames").Text = "ep*, *2";
            }));

            // Styles: picked from the list of the figures' styles, Building and Fence left ticked.
            string[] offered = null;
            Assert.Equal(new[] { "BLDG1", "FENCE2" }, Figures(form =>
            {
                Check(form, "chkFilterStyle");
                // Registered before the styles button is clicked, so the list form is handled when
                // it opens.
                Host.OnForm<SurveyFigureFilterGenericList>(list =>
                {
                    CheckedListBox box = (CheckedListBox)Find(list, "checkedListBox");
                    offered = box.Items.Cast<string>().ToArray();
                    // Index 1 is Edge, so EP1, the only Edge figure, is filtered out.
                    box.SetItemChecked(1, false);
                    Click(list, "btnOK");
                });
                Click(form, "btnFigureStyles");
            }));
            Assert.Equal(new[] { "Building", "Edge", "Fence" }, offered);

            // Breaklines excluded.
            Assert.Equal(new[] { "BLDG1", "FENCE2" }, Figures(form =>
            {
                ((ComboBox)Find(form, "cmbBreakline")).SelectedIndex = 1;
                // Index 1 of the breakline combo drops EP1, the only breakline figure.
                Check(form, "chkFilterBreakline");
            }));

            // Inside a closed polyline round points 2 to 7, picked by its handle.
            Assert.Equal(new[] { "EP1", "BLDG1" }, Figures(form =>
            {
                Check(form, "chkFilterArea");
                // Picking the area takes the next command-line answer, "30", the polyline's
                // handle. Its vertices span E 2005–2050 and N 1010–1080, holding points 3 to 7.
                // EP1 and BLDG1 therefore pass, while FENCE2, whose nodes lie at N 1100, does not.
                Click(form, "btnSelectObjectToDefineArea");
            }, Drawing("<Polyline Handle='30' Closed='True' Vertices='2005,1010 2050,1010 2050,1080 2005,1080' />"), "30"));
        }

        [Fact]
        public void FiguresInTheDrawingAreThoseInsertedInIt()
        {
            string drawing = Drawing("<SurveyFigure Handle='20' Name='BLDG1' Project='Site' /><SurveyFigure Handle='21' Name='EP1' Project='Boundary' />");
            // EP1 is inserted from Boundary, not the current project Site, so only BLDG1 is
            // reported.
            Assert.Equal(new[] { "BLDG1" }, Figures(form => ((RadioButton)Find(form, "rbFiguresInDwg")).Checked = true, drawing));
        }

        [Fact]
        public void SurveyFigureReportKeepsTheFiguresThatPassTheTickedFilters()
        {
            string[] report = Report<SurveyFigureReport>("AeccReportSurveyFigure", form =>
            {
                Check(form, "chkFilterSite");
                // "site 1" matches EP1 and BLDG1. The lot line filter at index 1 then drops BLDG1,
                // the lot line.
                Find(form, "txtFigureSites").Text = "site 1";
                ((ComboBox)Find(form, "cmbLotLine")).SelectedIndex = 1;
                Check(form, "chkFilterLotLine");
            });

            // `Skip(1)` passes the header row, and cell 1 of each row is the figure name.
            Assert.Equal(new[] { "EP1" }, Table(report, "Survey Project").Skip(1).Select(r => r.Split('\t')[1]));
        }

        [Theory]
        [InlineData("3", "BLDG1")]
        [InlineData("0", null)]
        public void TheNodesFilterTakesAPositiveWholeNumber(string nodes, string figure)
        {
            string message = null;
            string[] report = Report<SurveyFigureReport>("AeccReportSurveyFigure", form =>
            {
                Check(form, "chkFilterNodes");
                Find(form, "txtNodes").Text = nodes;
                if (figure == null)
                    Host.OnForm(f => f.GetType().Name == "MessageBoxForm", box => { message = Host.MessageText(box); box.Close(); });
            });

            if (figure == null)
            {
                // A refused node count writes no report, so `Report` returns null.
                Assert.Null(report);
                Assert.Equal("Please enter an integer greater than zero.", message);
            }
            else
                Assert.Equal(new[] { figure }, Table(report, "Survey Project").Skip(1).Select(r => r.Split('\t')[1]));
        }
    }
}
