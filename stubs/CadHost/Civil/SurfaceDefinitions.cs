// Stand-in for the civil host's TIN surface definition (Autodesk.Civil and
// Autodesk.Civil.DatabaseServices): a new surface by name, data added from drawing entities (points,
// texts and blocks at their positions, lines, 3D polylines as breaklines, 2D polylines as contours
// at their elevation, weeded and supplemented as asked), and the build options the triangles are
// built with: elevations left out below or above a value, and whose breakline's elevation counts
// where breaklines cross. The drawing file keeps the options that differ from the defaults as the
// surface's <BuildOptions> child.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil
{
    /// <summary>Which breakline's elevation a surface takes where breaklines cross: the first added, or the last.</summary>
    public enum CrossingBreaklinesElevationType
    {
        UseFirst,
        UseLast
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class TinSurface
    {
        /// <summary>A new, empty TIN surface of that name in the drawing's model space.</summary>
        public static ObjectId Create(Database database, string surfaceName) => database.ModelSpace.AppendEntity(new TinSurface { Name = surfaceName });

        public SurfaceBuildOptions BuildOptions { get; } = new SurfaceBuildOptions();
        public SurfaceDefinitionDrawingObjects DrawingObjectsDefinition => new SurfaceDefinitionDrawingObjects(this);
        public SurfaceDefinitionBreaklines BreaklinesDefinition => new SurfaceDefinitionBreaklines(this);
        public SurfaceDefinitionContours ContoursDefinition => new SurfaceDefinitionContours(this);

        /// <summary>The entities' vertices, each entity's weeded and supplemented, as breaklines of the surface.</summary>
        internal void AddBreaklines(ObjectIdCollection entities, Func<Entity, Point3d[]> vertices, double supplementingDistance, double weedingDistance, double weedingAngle)
        {
            foreach (ObjectId id in entities)
                m_breaklines.Add(Weed(vertices((Entity)id.GetObject(OpenMode.ForRead)), supplementingDistance, weedingDistance, weedingAngle));
            OutOfDate();
        }

        /// <summary>The entities' positions as points of the surface.</summary>
        internal void AddPoints(ObjectIdCollection entities, Func<Entity, Point3d> position)
        {
            foreach (ObjectId id in entities)
                m_points.Add(position((Entity)id.GetObject(OpenMode.ForRead)));
            OutOfDate();
        }

        /// <summary>
        /// Weeding leaves out a vertex (never the first or last) that lies nearer than the weeding
        /// distance to the vertex kept before it where the line turns by less than the weeding angle
        /// (degrees). Supplementing then splits a segment longer than the supplementing distance
        /// into equal parts no longer than it, the new vertices along the segment. The segments are
        /// straight, so there is no mid-ordinate distance to keep.
        /// </summary>
        private static Point3d[] Weed(Point3d[] vertices, double supplementingDistance, double weedingDistance, double weedingAngle)
        {
            List<Point3d> kept = new List<Point3d>();
            for (int i = 0; i < vertices.Length; i++)
            {
                if (kept.Count > 0 && i < vertices.Length - 1 && Length(kept[kept.Count - 1], vertices[i]) < weedingDistance && Turn(kept[kept.Count - 1], vertices[i], vertices[i + 1]) < weedingAngle)
                    continue;
                kept.Add(vertices[i]);
            }
            List<Point3d> supplemented = new List<Point3d>();
            for (int i = 0; i < kept.Count; i++)
            {
                int parts = i > 0 && supplementingDistance > 0 ? (int)Math.Ceiling(Length(kept[i - 1], kept[i]) / supplementingDistance) : 1;
                for (int k = 1; k < parts; k++)
                {
                    double f = (double)k / parts;
                    supplemented.Add(new Point3d(kept[i - 1].X + f * (kept[i].X - kept[i - 1].X), kept[i - 1].Y + f * (kept[i].Y - kept[i - 1].Y), kept[i - 1].Z + f * (kept[i].Z - kept[i - 1].Z)));
                }
                supplemented.Add(kept[i]);
            }
            return supplemented.ToArray();
        }

        private static double Length(Point3d a, Point3d b) => Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));

        // The change of direction at b, in degrees.
        private static double Turn(Point3d a, Point3d b, Point3d c)
        {
            double turn = Math.Abs(Math.Atan2(c.Y - b.Y, c.X - b.X) - Math.Atan2(b.Y - a.Y, b.X - a.X)) * 180 / Math.PI;
            return Math.Min(turn, 360 - turn);
        }
    }

    /// <summary>How a TIN surface's triangles are built from its data.</summary>
    public class SurfaceBuildOptions
    {
        private static readonly SurfaceBuildOptions s_defaults = new SurfaceBuildOptions();

        public CrossingBreaklinesElevationType CrossingBreaklinesElevationOption { get; set; }
        public bool ExecludeMinimumElevation { get; set; }
        public double MinimumElevation { get; set; }
        public bool ExecludeMaximumElevation { get; set; }
        public double MaximumElevation { get; set; }

        /// <summary>
        /// The triangulation of the data that the options keep: a point or breakline vertex below
        /// the minimum or above the maximum elevation left out is no data (a breakline goes on in
        /// the runs of vertices between such vertices; a vertex alone is a point). With UseLast the
        /// breaklines are taken last first, so that the last one's elevation counts where they cross.
        /// </summary>
        internal Triangulation Build(List<Point3d> points, List<Point3d[]> breaklines, List<Point3d[]> outerBoundaries)
        {
            List<Point3d[]> runs = new List<Point3d[]>();
            foreach (Point3d[] line in CrossingBreaklinesElevationOption == CrossingBreaklinesElevationType.UseLast ? Enumerable.Reverse(breaklines) : breaklines)
            {
                List<Point3d> run = new List<Point3d>();
                foreach (Point3d p in line)
                {
                    if (Kept(p))
                        run.Add(p);
                    else if (run.Count > 0)
                    {
                        runs.Add(run.ToArray());
                        run = new List<Point3d>();
                    }
                }
                if (run.Count > 0)
                    runs.Add(run.ToArray());
            }
            return Triangulation.Build(points.Where(Kept).Concat(runs.Where(r => r.Length == 1).Select(r => r[0])), runs.Where(r => r.Length > 1), outerBoundaries);
        }

        private bool Kept(Point3d p) => !(ExecludeMinimumElevation && p.Z < MinimumElevation) && !(ExecludeMaximumElevation && p.Z > MaximumElevation);

        /// <summary>The options as the drawing file keeps them: none when they are the defaults.</summary>
        internal IEnumerable<XElement> Write()
        {
            PropertyInfo[] options = GetType().GetProperties();
            if (options.All(p => Equals(p.GetValue(this), p.GetValue(s_defaults))))
                return new XElement[0];
            return new[] { new XElement("BuildOptions", options.Select(p => new XAttribute(p.Name, Convert.ToString(p.GetValue(this), CultureInfo.InvariantCulture)))) };
        }

        internal void Read(XElement element)
        {
            foreach (XAttribute a in element.Attributes())
            {
                PropertyInfo p = GetType().GetProperty(a.Name.LocalName);
                p.SetValue(this, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, a.Value) : Convert.ChangeType(a.Value, p.PropertyType, CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>What is added to a surface from a set of entities.</summary>
    public class SurfaceOperation
    {
        public string Description { get; set; } = string.Empty;
    }

    public class SurfaceOperationAddBreakline : SurfaceOperation
    {
    }

    public class SurfaceOperationAddContour : SurfaceOperation
    {
    }

    /// <summary>
    /// How flat areas between contours would be minimized. The stand-in's triangulation takes the
    /// contours as they are and minimizes no flat areas.
    /// </summary>
    public class SurfaceMinimizeFlatAreaOptions
    {
        public SurfaceMinimizeFlatAreaOptions(bool fillGaps, bool swapEdges, bool addPointsToFlatTriangles, bool addPointsToFlatEdges)
        {
        }
    }

    /// <summary>Points of a surface from drawing objects: each one's position, or a line's two ends.</summary>
    public class SurfaceDefinitionDrawingObjects
    {
        private readonly TinSurface m_surface;

        internal SurfaceDefinitionDrawingObjects(TinSurface surface)
        {
            m_surface = surface;
        }

        public void AddFromPoints(ObjectIdCollection pointEntities, string description) => m_surface.AddPoints(pointEntities, e => ((DBPoint)e).Position);

        public void AddFromTexts(ObjectIdCollection textEntities, string description) => m_surface.AddPoints(textEntities, e => ((DBText)e).Position);

        public void AddFromBlocks(ObjectIdCollection blockReferences, string description) => m_surface.AddPoints(blockReferences, e => ((BlockReference)e).Position);

        /// <summary>The lines' ends; with their edges maintained, each line is a breakline of the surface.</summary>
        public void AddFromLines(ObjectIdCollection lineEntities, bool maintainEdges, string description)
        {
            if (maintainEdges)
            {
                m_surface.AddBreaklines(lineEntities, e => new[] { ((Line)e).StartPoint, ((Line)e).EndPoint }, 0, 0, 0);
                return;
            }
            m_surface.AddPoints(lineEntities, e => ((Line)e).StartPoint);
            m_surface.AddPoints(lineEntities, e => ((Line)e).EndPoint);
        }
    }

    public class SurfaceDefinitionBreaklines
    {
        private readonly TinSurface m_surface;

        internal SurfaceDefinitionBreaklines(TinSurface surface)
        {
            m_surface = surface;
        }

        /// <summary>Each 3D polyline, weeded and supplemented, is a breakline of the surface.</summary>
        public SurfaceOperationAddBreakline AddStandardBreaklines(ObjectIdCollection entities, double midOrdinateDistance, double supplementingDistance, double weedingDistance, double weedingAngle)
        {
            m_surface.AddBreaklines(entities, TinSurface.Vertices, supplementingDistance, weedingDistance, weedingAngle);
            return new SurfaceOperationAddBreakline();
        }
    }

    public class SurfaceDefinitionContours
    {
        private readonly TinSurface m_surface;

        internal SurfaceDefinitionContours(TinSurface surface)
        {
            m_surface = surface;
        }

        /// <summary>
        /// Each polyline or 2D polyline, its vertices at its elevation (a closed one back to its
        /// first), weeded and supplemented, is a breakline of the surface.
        /// </summary>
        public SurfaceOperationAddContour AddContours(ObjectIdCollection entities, double midOrdinateDistance, double supplementingDistance, double weedingDistance, double weedingAngle, SurfaceMinimizeFlatAreaOptions minimizeFlatAreaOptions)
        {
            m_surface.AddBreaklines(entities, e =>
            {
                Polyline polyline = e as Polyline;
                Point3d[] vertices = polyline != null ? polyline.Points : Polyline.Parse(((Polyline2d)e).Vertices);
                if (polyline != null && polyline.Closed && vertices.Length > 2)
                    vertices = vertices.Concat(new[] { vertices[0] }).ToArray();
                double elevation = polyline?.Elevation ?? ((Polyline2d)e).Elevation;
                return vertices.Select(v => new Point3d(v.X, v.Y, elevation)).ToArray();
            }, supplementingDistance, weedingDistance, weedingAngle);
            return new SurfaceOperationAddContour();
        }
    }
}
