// Stand-in for the civil host's managed survey objects (Autodesk.Civil.DatabaseServices): the survey
// data of a figure inserted in the drawing, by which the survey database's figure finds it.
namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>The survey figure Name of the survey project Project, in the drawing.</summary>
    public partial class SurveyFigure
    {
        public string Name { get; set; } = "";
        public string Project { get; set; } = "";
    }
}

namespace Autodesk.Civil.Land
{
    // SurveyFigures.cs imports this namespace without using a type of it.
    internal static class Marker
    {
    }
}
