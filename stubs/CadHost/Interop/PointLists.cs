// Stand-in for the civil host's automation API of COGO points (Autodesk.AECC.Interop.Land): points
// and point groups by their place in the drawing; a point's layer, style, label style and whether
// it came from a survey; a group's point count, its overrides (kept as the drawing gives them, not
// applied to its points) and its query as text. A group's points are found when asked for, so it
// is always up to date.
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class CogoPoint
    {
        public ObjectId StyleId { get; set; }
        public ObjectId LabelStyleId { get; set; }
        public bool IsSurveyPoint { get; set; }
    }

    public partial class PointGroup
    {
        public bool OverrideRawDescription { get; set; }
        public string RawDescription { get; set; } = string.Empty;
        public bool OverrideElevation { get; set; }
        public double Elevation { get; set; }
        public bool OverridePointStyle { get; set; }
        public bool OverridePointLabelStyle { get; set; }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public interface IAeccPoints
    {
        int Count { get; }
        IAeccPoint Item(int Index);
    }

    public partial class AeccPoints : IAeccPoints
    {
        IAeccPoint IAeccPoints.Item(int Index) => new AeccPoint(CogoPoint.All(m_database).ElementAt(Index));
    }

    public partial interface IAeccPoint
    {
        int Number { get; }
        string Name { get; }
        string RawDescription { get; }
        string FullDescription { get; }
        string Layer { get; }
        string StyleName { get; }
        bool SurveyPoint { get; }
        AeccLabelStyle get_LabelStyle();
    }

    public partial class AeccPoint
    {
        public string Layer => m_point.Layer;

        /// <summary>The name of the point's style; empty without one.</summary>
        public string StyleName => m_point.StyleId.IsNull ? string.Empty : ((StyleBase)m_point.StyleId.GetObject(OpenMode.ForRead)).Name;

        public bool SurveyPoint => m_point.IsSurveyPoint;

        /// <summary>The point's label style; null without one.</summary>
        public AeccLabelStyle get_LabelStyle() => m_point.LabelStyleId.IsNull ? null : new AeccLabelStyle((StyleBase)m_point.LabelStyleId.GetObject(OpenMode.ForRead));
    }

    public interface IAeccPointGroups
    {
        int Count { get; }
        IAeccPointGroup Item(int Index);
    }

    public partial class AeccPointGroups : IAeccPointGroups
    {
        public int Count => PointGroup.All(m_database).Count;

        IAeccPointGroup IAeccPointGroups.Item(int Index) => new AeccPointGroup(PointGroup.All(m_database)[Index]);
    }

    public partial interface IAeccPointGroup
    {
        string Name { get; }
        string Description { get; }
        int PointCount { get; }
        bool IsUpToDate { get; }
        bool OverrideRawDescription { get; }
        string RawDescription { get; }
        bool OverrideElevation { get; }
        double Elevation { get; }
        bool OverridePointStyle { get; }
        bool OverridePointLabelStyle { get; }
        AeccPointGroupQueryBuilder QueryBuilder { get; }
        AeccPointStyle get_PointStyle();
        AeccLabelStyle get_PointLabelStyle();
    }

    public partial class AeccPointGroup
    {
        public int PointCount => CogoPoint.All(m_group.Database).Count(p => m_group.Contains(p.PointNumber));
        public bool IsUpToDate => true;
        public bool OverrideRawDescription => m_group.OverrideRawDescription;
        public string RawDescription => m_group.RawDescription;
        public bool OverrideElevation => m_group.OverrideElevation;
        public double Elevation => m_group.Elevation;
        public bool OverridePointStyle => m_group.OverridePointStyle;
        public bool OverridePointLabelStyle => m_group.OverridePointLabelStyle;

        AeccPointStyle IAeccPointGroup.get_PointStyle() => PointStyle;
        AeccLabelStyle IAeccPointGroup.get_PointLabelStyle() => PointLabelStyle;
    }

    public partial class AeccPointGroupQueryBuilder
    {
        public AeccPointGroupQueryStatement QueryStatement => new AeccPointGroupQueryStatement(IncludeNumbers);
    }

    /// <summary>The group's query as text: the numbers it includes.</summary>
    public class AeccPointGroupQueryStatement
    {
        internal AeccPointGroupQueryStatement(string queryText)
        {
            QueryText = queryText;
        }

        public string QueryText { get; }
    }
}
