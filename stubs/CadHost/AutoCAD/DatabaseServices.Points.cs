// Stand-in for the CAD host's point entity (Autodesk.AutoCAD.DatabaseServices): a point at a
// position.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    [DxfName("POINT")]
    public class DBPoint : Entity
    {
        public DBPoint()
        {
        }

        public DBPoint(Point3d position)
        {
            Position = position;
        }

        public Point3d Position { get; set; }
    }
}
