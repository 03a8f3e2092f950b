// Stand-in for the CAD host's polylines (Autodesk.AutoCAD.DatabaseServices): 2D and 3D polylines of
// straight segments through their vertices, the points where two curves of straight segments
// meet, and the surface entity class.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Intersect
    {
        OnBothOperands,
        ExtendThis,
        ExtendArgument,
        ExtendBoth
    }

    public class Point3dCollection : Collection<Point3d>
    {
    }

    /// <summary>A lightweight polyline: its vertices as x,y pairs separated by spaces; Closed joins the last to the first.</summary>
    public partial class Polyline : Curve
    {
        public string Vertices { get; set; } = string.Empty;
        public bool Closed { get; set; }

        public int NumberOfVertices => Points.Length;

        public Point2d GetPoint2dAt(int index) => new Point2d(Points[index].X, Points[index].Y);

        internal Point3d[] Points => Parse(Vertices);

        internal static Point3d[] Parse(string vertices)
        {
            return vertices.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => v.Split(',').Select(c => double.Parse(c, CultureInfo.InvariantCulture)).ToArray())
                .Select(c => new Point3d(c[0], c[1], c.Length > 2 ? c[2] : 0)).ToArray();
        }
    }

    /// <summary>A 3D polyline: its vertices as x,y,z triples separated by spaces.</summary>
    public partial class Polyline3d : Curve
    {
        public string Vertices { get; set; } = string.Empty;
    }

    /// <summary>The surface entity; only its class is named here.</summary>
    public abstract class Surface : Entity
    {
    }

    public abstract partial class Entity
    {
        /// <summary>
        /// Adds the points in the XY plane where this entity's straight segments meet the other's
        /// (lines and polylines), each once; a curve extended goes on beyond its ends.
        /// </summary>
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            bool extendThis = intersectType == Intersect.ExtendThis || intersectType == Intersect.ExtendBoth;
            bool extendOther = intersectType == Intersect.ExtendArgument || intersectType == Intersect.ExtendBoth;
            Point3d[][] these = Segments(this), others = Segments(entityPointer);
            for (int i = 0; i < these.Length; i++)
            {
                for (int j = 0; j < others.Length; j++)
                {
                    Point3d a = these[i][0], b = these[i][1], c = others[j][0], d = others[j][1];
                    double denominator = (b.X - a.X) * (d.Y - c.Y) - (b.Y - a.Y) * (d.X - c.X);
                    if (denominator == 0)
                        continue;
                    double t = ((c.X - a.X) * (d.Y - c.Y) - (c.Y - a.Y) * (d.X - c.X)) / denominator;
                    double u = ((c.X - a.X) * (b.Y - a.Y) - (c.Y - a.Y) * (b.X - a.X)) / denominator;
                    if (Within(t, i, these.Length, extendThis && !IsClosed(this)) && Within(u, j, others.Length, extendOther && !IsClosed(entityPointer)))
                    {
                        Point3d p = new Point3d(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y), a.Z + t * (b.Z - a.Z));
                        if (!points.Any(q => Math.Abs(q.X - p.X) < 1e-9 && Math.Abs(q.Y - p.Y) < 1e-9))
                            points.Add(p);
                    }
                }
            }
        }

        // On the segment, or beyond the curve's first or last end when extended.
        private static bool Within(double t, int segment, int count, bool extend)
        {
            return (t >= 0 || (extend && segment == 0)) && (t <= 1 || (extend && segment == count - 1));
        }

        private static bool IsClosed(Entity entity) => (entity as Polyline)?.Closed ?? false;

        private static Point3d[][] Segments(Entity entity)
        {
            Line line = entity as Line;
            if (line != null)
                return new[] { new[] { line.StartPoint, line.EndPoint } };
            Point3d[] vertices = (entity as Polyline)?.Points ?? new Point3d[0];
            if (IsClosed(entity) && vertices.Length > 2)
                vertices = vertices.Concat(new[] { vertices[0] }).ToArray();
            return vertices.Zip(vertices.Skip(1), (p, q) => new[] { p, q }).ToArray();
        }
    }
}
