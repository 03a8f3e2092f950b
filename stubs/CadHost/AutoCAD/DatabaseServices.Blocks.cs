// Stand-in for the CAD host's blocks (Autodesk.AutoCAD.DatabaseServices): block references, and
// exploding one into copies of its block's entities at its position.
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Geometry;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class DBObjectCollection : Collection<DBObject>
    {
    }

    public abstract partial class DBObject
    {
        /// <summary>A copy of the object that belongs to no drawing yet.</summary>
        internal DBObject Copy()
        {
            DBObject copy = (DBObject)MemberwiseClone();
            copy.ObjectId = ObjectId.Null;
            copy.Handle = new Handle(0);
            copy.Database = null;
            copy.OwnerId = ObjectId.Null;
            return copy;
        }

        /// <summary>A copy that belongs to no drawing, so it stays readable when its transaction ends.</summary>
        public object Clone() => Copy();
    }

    public abstract partial class Entity
    {
        /// <summary>Adds the entities this one breaks into; only a block reference breaks up here.</summary>
        public virtual void Explode(DBObjectCollection entitySet)
        {
            throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable);
        }
    }

    /// <summary>An insert of the block of that name (the file names the block).</summary>
    public class BlockReference : Entity
    {
        public string Name { get; set; }
        public Point3d Position { get; set; }

        /// <summary>Copies of the block's entities, every point moved by the reference's position.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (ObjectId id in (BlockTableRecord)((BlockTable)Database.BlockTableId.Object)[Name].Object)
            {
                DBObject copy = id.Object.Copy();
                foreach (PropertyInfo p in copy.GetType().GetProperties().Where(p => p.PropertyType == typeof(Point3d) && p.CanWrite))
                {
                    Point3d point = (Point3d)p.GetValue(copy);
                    p.SetValue(copy, new Point3d(point.X + Position.X, point.Y + Position.Y, point.Z + Position.Z));
                }
                entitySet.Add(copy);
            }
        }
    }
}
