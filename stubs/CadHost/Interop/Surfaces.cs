// Stand-in for the civil host's automation API of surfaces (Autodesk.AECC.Interop.Land): the
// drawing's TIN surfaces, wrapping the managed ones (Civil/Surfaces.cs); the surface issue gives
// them their content.
using System.Collections;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.DatabaseServices;
using Database = Autodesk.AutoCAD.DatabaseServices.Database;

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccSurfaces Surfaces { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocument
    {
        public AeccSurfaces Surfaces => new AeccSurfaces(Document.Database);
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial class AeccSurfaces : IEnumerable
    {
        private readonly Database m_database;

        internal AeccSurfaces(Database database)
        {
            m_database = database;
        }

        public IEnumerator GetEnumerator() => m_database.m_objects.OfType<TinSurface>().Where(s => !s.IsErased).Select(s => new AeccTinSurface(s)).ToList().GetEnumerator();
    }

    public abstract partial class AeccSurface
    {
        private protected readonly TinSurface m_surface;

        private protected AeccSurface(TinSurface surface)
        {
            m_surface = surface;
        }

        public string Name => m_surface.Name;
        public string Description => m_surface.Description;

        /// <summary>Whether the surface is a data shortcut's reference; the drawing's own surfaces are not.</summary>
        public bool IsReferenceObject() => false;
    }

    public partial class AeccTinSurface : AeccSurface
    {
        internal AeccTinSurface(TinSurface surface) : base(surface)
        {
        }

        public long ObjectID => (long)m_surface.ObjectId.OldIdPtr;
    }
}
