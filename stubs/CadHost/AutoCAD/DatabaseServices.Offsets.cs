// Stand-in for the CAD host's polyline editing and measuring (Autodesk.AutoCAD.DatabaseServices):
// vertices added in code, the elevation, the area a polyline encloses, and its offset curve.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Polyline
    {
        public Polyline()
        {
        }

        /// <summary>A polyline with room for that many vertices; it has none yet.</summary>
        public Polyline(int vertices)
        {
        }

        public double Elevation { get; set; }

        /// <summary>The area inside the polyline, its last vertex joined to the first.</summary>
        public double Area
        {
            get
            {
                Point3d[] p = Points;
                return Math.Abs(p.Select((a, i) => a.X * p[(i + 1) % p.Length].Y - p[(i + 1) % p.Length].X * a.Y).Sum()) / 2;
            }
        }

        /// <summary>Inserts a vertex before the one at the index; the stand-in's segments are straight, so the bulge and widths are not kept.</summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            List<Point3d> points = Points.ToList();
            points.Insert(index, new Point3d(pt.X, pt.Y, 0));
            Vertices = string.Join(" ", points.Select(p => p.X.ToString("R", CultureInfo.InvariantCulture) + "," + p.Y.ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The polyline moved the distance sideways, to the right of its direction (left when
        /// negative): each segment moved, the moved segments meeting where their lines cross.
        /// </summary>
        public DBObjectCollection GetOffsetCurves(double offsetDist)
        {
            Point3d[] p = Points;
            int n = p.Length, segments = Closed ? n : n - 1;
            // Each segment's unit normal to the right.
            Vector2d[] right = Enumerable.Range(0, segments).Select(i =>
            {
                Vector2d d = new Point2d(p[i].X, p[i].Y).GetVectorTo(new Point2d(p[(i + 1) % n].X, p[(i + 1) % n].Y));
                return new Vector2d(d.Y / d.Length, -d.X / d.Length);
            }).ToArray();
            List<Point2d> moved = new List<Point2d>();
            for (int i = 0; i < n; i++)
            {
                Vector2d before = right[Closed ? (i + segments - 1) % segments : Math.Max(i - 1, 0)], after = right[Math.Min(i, segments - 1)];
                // The corner of two moved segments lies along the sum of their normals.
                double scale = offsetDist / (1 + before.X * after.X + before.Y * after.Y);
                moved.Add(new Point2d(p[i].X + (before.X + after.X) * scale, p[i].Y + (before.Y + after.Y) * scale));
            }
            Polyline offset = new Polyline { Closed = Closed, Elevation = Elevation, Layer = Layer };
            for (int i = 0; i < moved.Count; i++)
                offset.AddVertexAt(i, moved[i], 0, 0, 0);
            return new DBObjectCollection { offset };
        }
    }
}
