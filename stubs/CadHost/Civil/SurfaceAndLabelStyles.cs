// Stand-in for the civil host's surface and label styles (Autodesk.Civil.DatabaseServices.Styles):
// styles of the drawing by name, in the style tree's SurfaceStyles and point label styles; a style
// collection lists its styles' ids. A surface style's display settings are its automation object's
// (Interop/Styles.cs).
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public partial class StyleCollectionBase
    {
        public IEnumerator<ObjectId> GetEnumerator() => m_ids.GetEnumerator();
    }

    public class SurfaceStyle : StyleBase
    {
        private AeccSurfaceStyle m_acadObject;

        internal override object CreateAcadObject() => m_acadObject ?? (m_acadObject = new AeccSurfaceStyle(this));
    }

    /// <summary>A label style; the drawing's label styles are its points' label styles.</summary>
    public class LabelStyle : StyleBase
    {
    }

    public class SurfaceStyleCollection : StyleCollectionBase
    {
        internal SurfaceStyleCollection(Database database) : base(database.m_objects.OfType<SurfaceStyle>())
        {
        }
    }

    public class LabelStyleCollection : StyleCollectionBase
    {
        internal LabelStyleCollection(Database database) : base(database.m_objects.OfType<LabelStyle>())
        {
        }
    }

    public class LabelStylesRoot : TreeOidWrapper
    {
        private readonly Database m_database;

        internal LabelStylesRoot(Database database)
        {
            m_database = database;
        }

        public PointLabelStylesRoot PointLabelStyles => new PointLabelStylesRoot(m_database);
    }

    public class PointLabelStylesRoot : TreeOidWrapper
    {
        private readonly Database m_database;

        internal PointLabelStylesRoot(Database database)
        {
            m_database = database;
        }

        public LabelStyleCollection LabelStyles => new LabelStyleCollection(m_database);
    }

    public partial class StylesRoot
    {
        public SurfaceStyleCollection SurfaceStyles => new SurfaceStyleCollection(m_database);
        public LabelStylesRoot LabelStyles => new LabelStylesRoot(m_database);
    }
}
