// Stand-in for the civil host's styles (Autodesk.Civil.DatabaseServices.Styles): the drawing's
// styles are objects of the drawing, found by name in their collection of the style tree.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>A node of the style tree: its properties are collections and further nodes.</summary>
    public abstract class TreeOidWrapper
    {
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public abstract class StyleBase : DBObject
    {
        public string Name { get; set; }
    }

    public class PointStyle : StyleBase
    {
    }

    public abstract partial class StyleCollectionBase
    {
        private readonly List<ObjectId> m_ids;

        internal StyleCollectionBase(IEnumerable<StyleBase> styles)
        {
            m_ids = styles.Where(s => !s.IsErased).Select(s => s.ObjectId).ToList();
        }

        public int Count => m_ids.Count;
        public ObjectId this[int index] => m_ids[index];
        public ObjectId this[string value] => m_ids.First(id => ((StyleBase)id.Object).Name == value);
        public bool Contains(string value) => m_ids.Any(id => ((StyleBase)id.Object).Name == value);
    }

    public class PointStyleCollection : StyleCollectionBase
    {
        internal PointStyleCollection(Database database) : base(database.m_objects.OfType<PointStyle>())
        {
        }
    }

    public partial class StylesRoot : TreeOidWrapper
    {
        private readonly Database m_database;

        internal StylesRoot(Database database)
        {
            m_database = database;
        }

        public PointStyleCollection PointStyles => new PointStyleCollection(m_database);
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public StylesRoot Styles => new StylesRoot(m_database);
    }
}
