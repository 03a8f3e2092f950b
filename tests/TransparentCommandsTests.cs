/*
 * Runs AutoCAD commands through Host.Run with scripted prompt answers, then checks the drawing's
 * lines, the command output or the implied selection. Most tests start LINE, give its first point,
 * and enter 'GDD at the next point prompt. GDD takes a direction as two points, with an optional
 * unit keyword between them, and then a distance, either typed or given by the Points keyword and
 * two more points. From these it sends LINE a relative point measured from LINE's last point. The
 * INVERT tests select by handle instead and read Editor.SelectImplied afterwards.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Xunit;

namespace Tests
{
    public class TransparentCommandsTests
    {
        [Fact]
        public void GddAnswersLinesPointWithDirectionAndDistance()
        {
            string output;
            // The direction 0,0→10,10 is 45° and is applied from LINE's last point 5,5, not from
            // the first direction point, so a distance of 10 adds √50 to both x and y.
            var lines = Host.Lines(Host.Run(Host.Empty, out output, "LINE", "5,5", "'GDD", "0,0", "10,10", "10", ""));

            Assert.Single(lines);
            Assert.Equal(new[] { 5, 5, 0, 5 + Math.Sqrt(50), 5 + Math.Sqrt(50), 0 }, lines[0], new Close());
        }

        // Each unit keyword sends the angle in its own format, which LINE must read back; Enter
        // takes the default keyword. The direction from (1,1) to (11,-4) is 333.43 degrees.
        [Theory]
        [InlineData("SurveyorsUnits")]
        [InlineData("DecimalDegrees")]
        [InlineData("DegMinSec")]
        [InlineData("Gradians")]
        [InlineData("Radians")]
        [InlineData("")]
        public void GddUnitKeywordKeepsTheDirectionBetweenTwoPoints(string keyword)
        {
            string output;
            var lines = Host.Lines(Host.Run(Host.Empty, out output, "LINE", "0,0", "'GDD", "1,1", keyword, "11,-4", "10", ""));

            // Atan2(-5, 10) is about -0.4636 rad, the same bearing as 333.43 degrees; only the
            // sent format changes, so every keyword expects this endpoint.
            double angle = Math.Atan2(-5, 10);
            Assert.Single(lines);
            Assert.Equal(new[] { 0, 0, 0, 10 * Math.Cos(angle), 10 * Math.Sin(angle), 0 }, lines[0], new Close(1e-6));
        }

        [Fact]
        public void GddDistanceByTwoPoints()
        {
            string output;
            // Points takes the distance from two picks: 3,3 to 6,7 is a 3-4-5 triangle, so the
            // line runs 5 along 0,0→0,1 and ends at 0,5.
            var lines = Host.Lines(Host.Run(Host.Empty, out output, "LINE", "0,0", "'GDD", "0,0", "0,1", "Points", "3,3", "6,7", ""));

            Assert.Equal(new double[] { 0, 0, 0, 0, 5, 0 }, lines[0], new Close());
        }

        // Esc at the direction or the distance prompt sends nothing: the point prompt asks again.
        [Theory]
        [InlineData("*Cancel*")]
        [InlineData("0,0", "10,10", "*Cancel*")]
        public void GddCancelledSendsNothing(params string[] answers)
        {
            string output;
            // Both cases then answer 5,5 at the repeated point prompt, and Assert.Single shows
            // that GDD added no segment.
            var lines = Host.Lines(Host.Run(Host.Empty, out output, new[] { "LINE", "0,0", "'GDD" }.Concat(answers).Concat(new[] { "5,5", "" }).ToArray()));

            Assert.Equal(new double[] { 0, 0, 0, 5, 5, 0 }, Assert.Single(lines), new Close());
        }

        [Fact]
        public void GddSendsADecimalPointWhateverTheCulture()
        {
            string output;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as its decimal separator, which would clash with the
            // comma between coordinates; the finally block restores the thread's culture for later
            // tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Host.Run(Host.Empty, out output, "LINE", "0,0", "'GDD", "0,0", "10,0", "2.5", "");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Contains("@2.5<", output);
            Assert.DoesNotContain("Invalid point", output);
        }

        [Fact]
        public void GddAloneOnlyWritesItsMessage()
        {
            string output;
            // Typed as a plain command rather than transparently, GDD only prints its message and
            // draws nothing.
            var drawing = Host.Run(Host.Empty, out output, "GDD");

            Assert.Contains("'GDD at a prompt for a point", output);
            Assert.Empty(Host.Lines(drawing));
        }

        const string ThreeLines = "<Drawing><Line Handle='1A' EndPoint='1,0,0' /><Line Handle='1B' EndPoint='0,1,0' /><Line Handle='1C' EndPoint='1,1,0' /></Drawing>";

        [Fact]
        public void InvertSelectsEveryOtherObject()
        {
            string output;
            // 1A and 1C are picked by handle, so INVERT should leave only 1B selected.
            Host.Run(ThreeLines, out output, "SELECT", "1A 1C", "INVERT");

            Assert.Equal(new[] { "1B" }, Handles(Application.DocumentManager.MdiActiveDocument.Editor.SelectImplied()));
        }

        [Fact]
        public void InvertWithNothingSelectedDoesNothing()
        {
            string output;
            Host.Run(ThreeLines, out output, "INVERT");

            // With nothing selected beforehand, INVERT selects nothing, and SelectImplied reports
            // Error instead of an empty result.
            Assert.Equal(PromptStatus.Error, Application.DocumentManager.MdiActiveDocument.Editor.SelectImplied().Status);
        }

        /// <summary>
        /// Handles come back as strings in selection order, for comparison with the Handle
        /// attributes in ThreeLines.
        /// </summary>
        static string[] Handles(PromptSelectionResult selection) => selection.Value.GetObjectIds().Select(id => id.Handle.ToString()).ToArray();
    }
}
