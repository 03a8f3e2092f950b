/*
 * Runs commands on drawings that lack what each needs and checks the refusal messages in the
 * output. The first test runs eleven commands in one session and expects their messages in the
 * same order.
 */
using Autodesk.Civil.Custom;
using Xunit;

namespace Tests
{
    public class CommandsTests
    {
        // Each command's own check, on a drawing that has none of what it needs.
        [Fact]
        public void CommandsRefuseADrawingWithoutWhatTheyNeed()
        {
            string output;
            Host.Run(Host.Empty, out output,
                "AeccReportPointProx", "AeccReportAlignPoints", "AeccReportProfGeom", "AeccReportCorridorPoints", "AeccReportCogoPoint",
                "AeccReportRadialConsecutiveInv", "AeccReportSurveyFigure", "AeccReportSurveyPoints", "AeccReportSurveyFigureNode",
                "AeccCreateQuickCrossSection", "AeccDrawSurfaceHighLowPoints");

            string[] messages =
            {
                LocalizedStrings.ReportMain_Msg_NoSurveyProjectsOrCOGOpoints, LocalizedStrings.ReportMain_Msg_NoAlignments,
                LocalizedStrings.ReportMain_Msg_NoProfiles, LocalizedStrings.ReportMain_Msg_NoCorridors, LocalizedStrings.ReportMain_Msg_NoCOGOPoints,
                LocalizedStrings.ReportMain_Msg_NoCOGOPoints, LocalizedStrings.ReportMain_Msg_NoSurveyProjects, LocalizedStrings.ReportMain_Msg_NoSurveyProjects,
                LocalizedStrings.ReportMain_Msg_NoSurveyProjects, LocalizedStrings.SurfacefromEntities_Msg_NoTiNSurfaces, LocalizedStrings.SurfacefromEntities_Msg_NoTiNSurfaces
            };
            // Each search starts just past the previous match. A message listed twice, such as
            // NoCOGOPoints, therefore needs two separate occurrences, and messages out of order
            // fail.
            int at = 0;
            foreach (string message in messages)
            {
                at = output.IndexOf(message, at);
                Assert.True(at >= 0, "missing, in order: " + message + "\n" + output);
                at += message.Length;
            }
        }

        [Fact]
        public void AlignmentsWithoutPointsAreRefusedByThePointsReport()
        {
            string output;
            Host.Run("<Drawing><Alignment Name='A'><Line StartPoint='0,0' EndPoint='10,0' /></Alignment></Drawing>", out output, "AeccReportAlignPoints");

            // The drawing has an alignment but no COGO points, so the points report gives the
            // no-points message rather than the no-alignments one.
            Assert.Contains(LocalizedStrings.ReportMain_Msg_NoCOGOPoints, output);
        }
    }
}
