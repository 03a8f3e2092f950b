// Stand-in for the civil host's surfaces (Autodesk.Civil.DatabaseServices): TIN surfaces of the
// drawing, triangulated for real (NetTopologySuite's Delaunay triangulation, conforming to their
// breaklines and outer boundaries), volume surfaces (comparison minus base), elevations, the drain
// targets of watershed analysis, and the points a surface's style draws of them when it is
// exploded. The drawing file holds a <TinSurface> with <Point>, <Breakline> and <Boundary>
// children, and a <TinVolumeSurface> naming its two surfaces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using CadHost;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Triangulate;
using Nts = NetTopologySuite.Geometries;
using Surface = Autodesk.Civil.DatabaseServices.Surface;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>A surface of the drawing: its triangles are built from its data when first needed after the data changes.</summary>
    public abstract partial class Surface : Entity
    {
        private Triangulation m_triangulation;
        private List<(Point3d Location, bool OnBoundary)> m_drainTargets = new List<(Point3d, bool)>();

        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public ObjectId StyleId { get; set; }
        public virtual bool IsVolumeSurface => false;

        internal Triangulation Triangulation => m_triangulation ?? (m_triangulation = Build());

        internal abstract Triangulation Build();

        public void Rebuild()
        {
            m_triangulation = Build();
        }

        /// <summary>The surface's data changed: its triangles are built again when next needed.</summary>
        internal void OutOfDate()
        {
            m_triangulation = null;
        }

        /// <summary>Watershed analysis: water drains to the vertices lower than all their neighbours.</summary>
        internal void CalculateWatersheds()
        {
            m_drainTargets = Triangulation.LocalMinima().ToList();
        }

        /// <summary>
        /// What the surface's style draws of its watershed analysis: a point at each drain target the
        /// analysis found, where the style's watershed display is on and draws the drain targets of that
        /// kind (on the surface's edge, a boundary point's; inside, a depression's).
        /// </summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            AeccSurfaceStyle style = StyleId.Object?.AcadObject as AeccSurfaceStyle;
            if (style == null || !style.WatershedStyle.DisplayStylePlan.Visible)
                return;
            foreach ((Point3d Location, bool OnBoundary) target in m_drainTargets)
            {
                if ((target.OnBoundary ? style.WatershedStyle.BoundaryPointStyle : style.WatershedStyle.DepressionStyle).DrawDrainTargetPoint)
                    entitySet.Add(new DBPoint(target.Location) { Layer = Layer });
            }
        }
    }

    /// <summary>
    /// A TIN surface: the triangulation of its points, breaklines (whose segments the triangles keep)
    /// and outer boundaries (the triangles outside are left out).
    /// </summary>
    public partial class TinSurface : Surface, IDrawingFileChildren
    {
        internal readonly List<Point3d> m_points = new List<Point3d>();
        internal readonly List<Point3d[]> m_breaklines = new List<Point3d[]>();
        internal readonly List<Point3d[]> m_outerBoundaries = new List<Point3d[]>();

        internal override Triangulation Build() => BuildOptions.Build(m_points, m_breaklines, m_outerBoundaries);

        /// <summary>The vertices of an entity that gives a surface a breakline or boundary: a 3D polyline.</summary>
        internal static Point3d[] Vertices(Entity entity) => Polyline.Parse(((Polyline3d)entity).Vertices);

        void IDrawingFileChildren.Read(XElement element)
        {
            foreach (XElement child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "Point":
                        m_points.Add(Polyline.Parse((string)child.Attribute("Location"))[0]);
                        break;
                    case "Breakline":
                        m_breaklines.Add(Polyline.Parse((string)child.Attribute("Vertices")));
                        break;
                    case "Boundary":
                        m_outerBoundaries.Add(Polyline.Parse((string)child.Attribute("Vertices")));
                        break;
                    case "BuildOptions":
                        BuildOptions.Read(child);
                        break;
                    default:
                        throw new FormatException("A TIN surface holds no " + child.Name.LocalName);
                }
            }
        }

        IEnumerable<XElement> IDrawingFileChildren.Write()
        {
            return m_points.Select(p => new XElement("Point", new XAttribute("Location", Format(p))))
                .Concat(m_breaklines.Select(l => new XElement("Breakline", new XAttribute("Vertices", string.Join(" ", l.Select(Format))))))
                .Concat(m_outerBoundaries.Select(b => new XElement("Boundary", new XAttribute("Vertices", string.Join(" ", b.Select(Format))))))
                .Concat(BuildOptions.Write());
        }

        private static string Format(Point3d p) => string.Join(",", new[] { p.X, p.Y, p.Z }.Select(c => c.ToString("R", CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// A volume surface: the comparison surface's elevation minus the base surface's, at the points of
    /// both where both have one; its triangles cover only where both surfaces do.
    /// </summary>
    public partial class TinVolumeSurface : Surface
    {
        public ObjectId BaseSurfaceId { get; set; }
        public ObjectId ComparisonSurfaceId { get; set; }
        public override bool IsVolumeSurface => true;

        internal override Triangulation Build()
        {
            Triangulation bottom = ((Surface)BaseSurfaceId.Object).Triangulation, top = ((Surface)ComparisonSurfaceId.Object).Triangulation;
            Func<double, double, double> height = (x, y) => top.ElevationAt(x, y) - bottom.ElevationAt(x, y);
            IEnumerable<Point3d> points = bottom.Vertices.Concat(top.Vertices).Select(p => new Point3d(p.X, p.Y, height(p.X, p.Y))).Where(p => !double.IsNaN(p.Z));
            return new Triangulation(Triangulation.Build(points, new Point3d[0][], new Point3d[0][]).Triangles
                .Where(t => !double.IsNaN(height((t[0].X + t[1].X + t[2].X) / 3, (t[0].Y + t[1].Y + t[2].Y) / 3))));
        }
    }

    /// <summary>A surface's triangles, each its three corners.</summary>
    internal class Triangulation
    {
        private static readonly Nts.GeometryFactory s_factory = new Nts.GeometryFactory();

        internal Triangulation(IEnumerable<Point3d[]> triangles)
        {
            Triangles = triangles.ToList();
        }

        internal List<Point3d[]> Triangles { get; }

        internal IEnumerable<Point3d> Vertices => Triangles.SelectMany(t => t).GroupBy(Key).Select(g => g.First());

        /// <summary>
        /// The Delaunay triangulation of the points, conforming to the breaklines and outer boundaries.
        /// A breakline's vertices are points of it (before a point at the same place), and where the
        /// triangulation splits one of its segments the new point takes the elevation along it. An
        /// outer boundary adds no data: where the triangles meet it, they take the elevation of the
        /// surface inside it, and the triangles outside it, or outside the data, are left out.
        /// </summary>
        internal static Triangulation Build(IEnumerable<Point3d> points, IEnumerable<Point3d[]> breaklines, IEnumerable<Point3d[]> outerBoundaries)
        {
            List<Point3d[]> rings = outerBoundaries.Where(b => b.Length > 2).Select(b => b.Concat(new[] { b[0] }).ToArray()).ToList();
            List<Point3d[]> lines = Segments(breaklines);
            Dictionary<(double, double), double> elevations = new Dictionary<(double, double), double>();
            foreach (Point3d p in lines.SelectMany(s => s).Concat(points))
            {
                if (!elevations.ContainsKey(Key(p)))
                    elevations.Add(Key(p), p.Z);
            }
            if (elevations.Count < 3)
                return new Triangulation(new Point3d[0][]);
            Triangulation data = rings.Count > 0 ? Build(points, breaklines, new Point3d[0][]) : null;
            List<Point3d[]> constraints = Segments(breaklines.Concat(rings));
            Nts.MultiPoint sites = s_factory.CreateMultiPointFromCoords(elevations.Keys.Select(k => new Nts.Coordinate(k.Item1, k.Item2)).ToArray());
            Nts.Geometry triangles;
            if (constraints.Count == 0)
            {
                DelaunayTriangulationBuilder builder = new DelaunayTriangulationBuilder();
                builder.SetSites(sites);
                triangles = builder.GetTriangles(s_factory);
            }
            else
            {
                ConformingDelaunayTriangulationBuilder builder = new ConformingDelaunayTriangulationBuilder();
                builder.SetSites(sites);
                builder.Constraints = s_factory.CreateMultiLineString(constraints.Select(s => s_factory.CreateLineString(new[] { Coordinate(s[0]), Coordinate(s[1]) })).ToArray());
                triangles = builder.GetTriangles(s_factory);
            }
            Func<Nts.Coordinate, double> elevation = c => elevations.TryGetValue((c.X, c.Y), out double z) ? z : Along(lines, c) ?? data?.ElevationAt(c.X, c.Y) ?? double.NaN;
            return new Triangulation(Enumerable.Range(0, triangles.NumGeometries)
                .Select(i => triangles.GetGeometryN(i).Coordinates.Take(3).Select(c => new Point3d(c.X, c.Y, elevation(c))).ToArray())
                .Where(t => t.All(p => !double.IsNaN(p.Z)) && rings.All(r => PointLocation.IsInRing(new Nts.Coordinate(t.Average(p => p.X), t.Average(p => p.Y)), r.Select(Coordinate).ToArray()))));
        }

        /// <summary>The elevation of the triangle under the point; NaN where there is none.</summary>
        internal double ElevationAt(double x, double y)
        {
            foreach (Point3d[] t in Triangles)
            {
                Point3d a = t[0], b = t[1], c = t[2];
                double d = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
                double u = ((b.Y - c.Y) * (x - c.X) + (c.X - b.X) * (y - c.Y)) / d;
                double v = ((c.Y - a.Y) * (x - c.X) + (a.X - c.X) * (y - c.Y)) / d;
                if (u >= -1e-9 && v >= -1e-9 && u + v <= 1 + 1e-9)
                    return u * a.Z + v * b.Z + (1 - u - v) * c.Z;
            }
            return double.NaN;
        }

        /// <summary>
        /// The vertices lower than every vertex they share an edge with, each with whether it lies on
        /// the triangulation's edge (a side of one triangle only).
        /// </summary>
        internal IEnumerable<(Point3d Location, bool OnBoundary)> LocalMinima()
        {
            List<Point3d[]> sides = Triangles.SelectMany(t => new[] { new[] { t[0], t[1] }, new[] { t[1], t[2] }, new[] { t[2], t[0] } }).ToList();
            HashSet<(double, double)> edge = new HashSet<(double, double)>(sides.GroupBy(s => Edge(s[0], s[1])).Where(g => g.Count() == 1).SelectMany(g => g.First()).Select(Key));
            return Vertices.Where(v => sides.Where(s => Key(s[0]) == Key(v)).All(s => s[1].Z > v.Z) && sides.Where(s => Key(s[1]) == Key(v)).All(s => s[0].Z > v.Z))
                .Select(v => (v, edge.Contains(Key(v)))).ToList();
        }

        private static (double, double) Key(Point3d p) => (p.X, p.Y);

        private static ((double, double), (double, double)) Edge(Point3d a, Point3d b) => Key(a).CompareTo(Key(b)) < 0 ? (Key(a), Key(b)) : (Key(b), Key(a));

        private static Nts.Coordinate Coordinate(Point3d p) => new Nts.Coordinate(p.X, p.Y);

        // The segments of the lines, each once.
        private static List<Point3d[]> Segments(IEnumerable<Point3d[]> lines) =>
            lines.SelectMany(l => l.Zip(l.Skip(1), (a, b) => new[] { a, b })).Where(s => Key(s[0]) != Key(s[1])).GroupBy(s => Edge(s[0], s[1])).Select(g => g.First()).ToList();

        // The elevation along the segment that a point the triangulation put on a line lies on; none off them.
        private static double? Along(List<Point3d[]> segments, Nts.Coordinate c)
        {
            Point3d[] s = segments.FirstOrDefault(g => new Nts.LineSegment(Coordinate(g[0]), Coordinate(g[1])).Distance(c) < 1e-6);
            if (s == null)
                return null;
            double f = new Nts.LineSegment(Coordinate(s[0]), Coordinate(s[1])).ProjectionFactor(c);
            return s[0].Z + f * (s[1].Z - s[0].Z);
        }
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection GetSurfaceIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            foreach (Surface surface in m_database.m_objects.OfType<Surface>().Where(s => !s.IsErased))
                ids.Add(surface.ObjectId);
            return ids;
        }
    }
}
