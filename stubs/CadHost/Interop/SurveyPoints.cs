// Stand-in for the civil host's automation API of survey points (Autodesk.AECC.Interop.Survey):
// the member the point utilities name; the survey issues give survey points their data.
namespace Autodesk.AECC.Interop.Survey
{
    public partial class AeccSurveyPoint
    {
        public string Description { get; internal set; } = string.Empty;
    }
}
