// Stand-in for the civil host's automation API of COGO points (Autodesk.AECC.Interop.Land): the
// interfaces through which the alignment report reads points, point groups and user-defined
// properties, and the link from a managed COGO point to its automation point.
using System.Collections;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccDatabase
    {
        AeccPointGroups PointGroups { get; }
    }

    public partial class AeccDatabase
    {
        public AeccPointGroups PointGroups => new AeccPointGroups(m_database);
    }

    public partial interface IAeccPoint
    {
        object GetUserDefinedPropertyValue(string Name);
    }

    public partial class AeccPoint : IAeccPoint
    {
    }

    public partial interface IAeccPointGroup
    {
        IAeccUserDefinedPropertyClassification GetUserDefinedPropertyClassification(out AeccUDPClassificationApplyWay pApplyWay);
        void SetUserDefinedPropertyClassification(AeccUDPClassificationApplyWay ApplyWay, IAeccUserDefinedPropertyClassification pClassification);
    }

    public partial class AeccPointGroup : IAeccPointGroup
    {
    }

    public interface IAeccUserDefinedPropertyClassifications : IEnumerable
    {
    }

    public partial class AeccUserDefinedPropertyClassifications : IAeccUserDefinedPropertyClassifications
    {
    }

    public partial interface IAeccUserDefinedProperty
    {
        IAeccUserDefinedPropertyClassification Classification { get; }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class CogoPoint
    {
        internal override object CreateAcadObject() => new AeccPoint(this);
    }
}
