// Stand-in for the CAD host's entity data that surfaces are built from
// (Autodesk.AutoCAD.DatabaseServices): an entity's linetype, single-line text at its position, the
// elevation of a 2D polyline, and an id collection made from an array.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Entity
    {
        /// <summary>The entity's linetype by name; ByLayer takes its layer's.</summary>
        public string Linetype { get; set; } = "ByLayer";
    }

    /// <summary>A single-line text, inserted at its position.</summary>
    [DxfName("TEXT")]
    public class DBText : Entity
    {
        public Point3d Position { get; set; }
    }

    public partial class Polyline2d
    {
        /// <summary>The height of the polyline's plane: its vertices' z.</summary>
        public double Elevation { get; set; }
    }

    public partial class ObjectIdCollection
    {
        public ObjectIdCollection()
        {
        }

        public ObjectIdCollection(ObjectId[] ids)
        {
            foreach (ObjectId id in ids)
                Add(id);
        }
    }
}
