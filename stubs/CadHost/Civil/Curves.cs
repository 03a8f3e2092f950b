// Stand-in for the civil host's survey figures and parcel segments (Autodesk.Civil.DatabaseServices):
// curves through their vertices, as polylines are; Survey.cs gives figures their survey data.
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    [DxfName("AECC_SVFIGURE")]
    public partial class SurveyFigure : Polyline
    {
    }

    public partial class ParcelSegment : Polyline
    {
    }
}
