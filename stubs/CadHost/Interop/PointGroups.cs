// Stand-in for the civil host's point groups made through the automation API
// (Autodesk.AECC.Interop.Land): new groups, the numbers their query includes, and the point and
// label styles of their points (the managed group holds the styles' ids).
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class PointGroup
    {
        public ObjectId PointStyleId { get; set; }
        public ObjectId PointLabelStyleId { get; set; }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial class AeccPointGroups
    {
        public AeccPointGroup Add(string Name)
        {
            PointGroup group = new PointGroup { Name = Name };
            m_database.AddObject(group, ObjectId.Null);
            return new AeccPointGroup(group);
        }
    }

    public partial class AeccPointGroup
    {
        public AeccPointGroupQueryBuilder QueryBuilder => new AeccPointGroupQueryBuilder(m_group);

        /// <summary>The style of the group's points; none unless set.</summary>
        public AeccPointStyle PointStyle
        {
            get { return m_group.PointStyleId.IsNull ? null : new AeccPointStyle((StyleBase)m_group.PointStyleId.GetObject(OpenMode.ForRead)); }
            set { m_group.PointStyleId = value.m_style.ObjectId; }
        }

        public AeccLabelStyle PointLabelStyle
        {
            get { return m_group.PointLabelStyleId.IsNull ? null : new AeccLabelStyle((StyleBase)m_group.PointLabelStyleId.GetObject(OpenMode.ForRead)); }
            set { m_group.PointLabelStyleId = value.m_style.ObjectId; }
        }
    }

    /// <summary>The group's query: the numbers it includes (numbers and ranges, separated by commas).</summary>
    public partial class AeccPointGroupQueryBuilder
    {
        private readonly PointGroup m_group;

        internal AeccPointGroupQueryBuilder(PointGroup group)
        {
            m_group = group;
        }

        public string IncludeNumbers
        {
            get { return m_group.IncludeNumbers; }
            set { m_group.IncludeNumbers = value; }
        }
    }
}
