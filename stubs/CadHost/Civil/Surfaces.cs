// Stand-in for the civil host's corridors (Autodesk.Civil.DatabaseServices): the declarations the
// surface selection names, objects of the drawing by name; their content comes with the corridor
// issue. TIN surfaces are in TinSurfaces.cs.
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

    /// <summary>A corridor; the corridor issue gives it its surfaces.</summary>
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
