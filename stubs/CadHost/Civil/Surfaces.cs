// Stand-in for the civil host's corridor surfaces (Autodesk.Civil.DatabaseServices): the surfaces of
// a corridor, which the surface selection names, and the drawing's collection of corridors. The
// rest of a corridor is in Corridors.cs; TIN surfaces are in TinSurfaces.cs.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    public class CorridorSurface
    {
        public ObjectId SurfaceId { get; internal set; }
    }

    /// <summary>A corridor with its surfaces, as the drawing file gives them (Corridors.cs).</summary>
    public partial class Corridor : Entity
    {
        public List<CorridorSurface> CorridorSurfaces { get; } = new List<CorridorSurface>();
    }

    public class CorridorCollection : List<ObjectId>
    {
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public CorridorCollection CorridorCollection
        {
            get
            {
                CorridorCollection ids = new CorridorCollection();
                ids.AddRange(m_database.m_objects.OfType<Corridor>().Where(c => !c.IsErased).Select(c => c.ObjectId));
                return ids;
            }
        }
    }
}
