// Stand-in for the civil host's sections (Autodesk.Civil.DatabaseServices): alignments made of
// lines, sample line groups along an alignment with the surfaces they sample, sample lines across
// the alignment at a station with their left and right swath, the sections of the sampled TIN
// surfaces along each (elevations where the line crosses the triangles), section views, and the
// section, section view and band set styles. The drawing file holds a <SampleLineGroup> with its
// <SectionSource> children, <SampleLine>, <Section> with its <SectionPoint> children and
// <SectionView>.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using CadHost;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Alignment
    {
        /// <summary>A new alignment without entities, on the layer given (its site and styles are not kept); it starts at station 0.</summary>
        public static ObjectId Create(CivilDocument document, string alignmentName, ObjectId siteId, ObjectId layerId, ObjectId styleId, ObjectId labelSetId)
        {
            return document.Database.ModelSpace.AppendEntity(new Alignment { Name = alignmentName, Layer = ((LayerTableRecord)layerId.Object).Name });
        }
    }

    public partial class AlignmentEntityCollection
    {
        /// <summary>A line from the end of the alignment so far (a new alignment starts at station 0).</summary>
        public AlignmentLine AddFixedLine(Point3d startPoint, Point3d endPoint)
        {
            AlignmentLine line = new AlignmentLine { StartPoint = new Point2d(startPoint.X, startPoint.Y), EndPoint = new Point2d(endPoint.X, endPoint.Y), StartStation = m_entities.LastOrDefault()?.EndStation ?? 0 };
            m_entities.Add(line);
            return line;
        }
    }

    /// <summary>A surface a sample line group can sample, and the style of its sections.</summary>
    public class SectionSource
    {
        public ObjectId SourceId { get; internal set; }
        public bool IsSampled { get; set; }
        public ObjectId StyleId { get; set; }
    }

    public class SectionSourceCollection : IEnumerable
    {
        internal readonly List<SectionSource> m_sources = new List<SectionSource>();

        public IEnumerator GetEnumerator() => m_sources.GetEnumerator();
    }

    /// <summary>
    /// The sample lines of an alignment. Its sources are the drawing's surfaces; the sampled ones
    /// (<SectionSource SourceId="handle" StyleId="handle" /> in the file) give each new sample line a section.
    /// </summary>
    public partial class SampleLineGroup : DBObject, IDrawingFileChildren
    {
        private SectionSourceCollection m_sources;
        private List<XElement> m_sampled = new List<XElement>();

        public string Name { get; set; } = string.Empty;
        public ObjectId AlignmentId { get; set; }

        public static ObjectId Create(string groupName, ObjectId alignmentId)
        {
            return alignmentId.Database.AddObject(new SampleLineGroup { Name = groupName, AlignmentId = alignmentId }, alignmentId);
        }

        public SectionSourceCollection GetSectionSources()
        {
            if (m_sources == null)
            {
                m_sources = new SectionSourceCollection();
                foreach (Surface surface in Database.m_objects.OfType<Surface>().Where(s => !s.IsErased))
                {
                    XElement sampled = m_sampled.FirstOrDefault(e => (string)e.Attribute("SourceId") == surface.Handle.ToString());
                    m_sources.m_sources.Add(new SectionSource { SourceId = surface.ObjectId, IsSampled = sampled != null, StyleId = Database.GetObject((string)sampled?.Attribute("StyleId"))?.ObjectId ?? ObjectId.Null });
                }
            }
            return m_sources;
        }

        void IDrawingFileChildren.Read(XElement element) => m_sampled = element.Elements("SectionSource").ToList();

        IEnumerable<XElement> IDrawingFileChildren.Write() => GetSectionSources().m_sources.Where(s => s.IsSampled)
            .Select(s => new XElement("SectionSource", new XAttribute("SourceId", s.SourceId.Handle), s.StyleId.IsNull ? null : new XAttribute("StyleId", s.StyleId.Handle)));
    }

    /// <summary>A line across the group's alignment at a station, reaching its swath widths to the left and right.</summary>
    public class SampleLine : Entity
    {
        public string Name { get; set; } = string.Empty;
        public ObjectId GroupId { get; set; }
        public double Station { get; set; }
        public double LeftSwathWidth { get; set; }
        public double RightSwathWidth { get; set; }

        /// <summary>The sample line, and a section of each surface its group samples.</summary>
        public static ObjectId Create(string sampleLineName, ObjectId groupId, double station, double leftSwathWidth, double rightSwathWidth)
        {
            SampleLineGroup group = (SampleLineGroup)groupId.Object;
            Alignment alignment = (Alignment)group.AlignmentId.Object;
            SampleLine line = new SampleLine { Name = sampleLineName, GroupId = groupId, Station = station, LeftSwathWidth = leftSwathWidth, RightSwathWidth = rightSwathWidth, Layer = alignment.Layer };
            group.Database.ModelSpace.AppendEntity(line);
            double leftX = 0, leftY = 0, rightX = 0, rightY = 0;
            alignment.PointLocation(station, -leftSwathWidth, ref leftX, ref leftY);
            alignment.PointLocation(station, rightSwathWidth, ref rightX, ref rightY);
            foreach (SectionSource source in group.GetSectionSources().m_sources.Where(s => s.IsSampled))
            {
                Section section = new Section { SampleLineId = line.ObjectId, SurfaceId = source.SourceId, StyleId = source.StyleId, Layer = line.Layer };
                section.m_points.AddRange(Section.Crossings(((Surface)source.SourceId.Object).Triangulation, new Point2d(leftX, leftY), new Point2d(rightX, rightY))
                    .Select(c => (c.Distance - leftSwathWidth, c.Elevation)));
                group.Database.ModelSpace.AppendEntity(section);
            }
            return line.ObjectId;
        }
    }

    /// <summary>A surface's section along a sample line: its elevations by offset (right positive), <SectionPoint Offset=".." Elevation=".." />.</summary>
    public class Section : Entity, IDrawingFileChildren
    {
        internal readonly List<(double Offset, double Elevation)> m_points = new List<(double, double)>();

        public ObjectId SampleLineId { get; set; }
        public ObjectId SurfaceId { get; set; }
        public ObjectId StyleId { get; set; }

        /// <summary>
        /// Where the line from a to b crosses a side of the triangles, and its ends where they are
        /// on the surface: the distance from a and the elevation there, in order. Between them the
        /// surface is the plane of one triangle.
        /// </summary>
        internal static IEnumerable<(double Distance, double Elevation)> Crossings(Triangulation triangulation, Point2d a, Point2d b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, length = a.GetDistanceTo(b);
            List<(double Distance, double Elevation)> found = new List<(double, double)>
            {
                (0, triangulation.ElevationAt(a.X, a.Y)),
                (length, triangulation.ElevationAt(b.X, b.Y))
            };
            foreach (Point3d[] triangle in triangulation.Triangles)
            {
                for (int i = 0; i < 3; i++)
                {
                    Point3d p = triangle[i], q = triangle[(i + 1) % 3];
                    double ex = q.X - p.X, ey = q.Y - p.Y, across = dx * ey - dy * ex;
                    if (Math.Abs(across) < 1e-12)
                        continue;
                    double s = ((p.X - a.X) * ey - (p.Y - a.Y) * ex) / across, u = ((p.X - a.X) * dy - (p.Y - a.Y) * dx) / across;
                    if (s >= -1e-9 && s <= 1 + 1e-9 && u >= -1e-9 && u <= 1 + 1e-9)
                        found.Add((Math.Max(0, Math.Min(1, s)) * length, p.Z + u * (q.Z - p.Z)));
                }
            }
            return found.Where(f => !double.IsNaN(f.Elevation)).OrderBy(f => f.Distance).GroupBy(f => Math.Round(f.Distance, 6)).Select(g => g.First());
        }

        void IDrawingFileChildren.Read(XElement element)
        {
            m_points.AddRange(element.Elements("SectionPoint").Select(e => ((double)e.Attribute("Offset"), (double)e.Attribute("Elevation"))));
        }

        IEnumerable<XElement> IDrawingFileChildren.Write() => m_points.Select(p => new XElement("SectionPoint", new XAttribute("Offset", p.Offset), new XAttribute("Elevation", p.Elevation)));
    }

    /// <summary>A view of a sample line's sections, placed at a point, with its style and band set.</summary>
    public class SectionView : Entity
    {
        public string Name { get; set; } = string.Empty;
        public ObjectId SampleLineId { get; set; }
        public Point3d Location { get; set; }
        public ObjectId StyleId { get; set; }
        public ObjectId BandSetStyleId { get; set; }

        public static ObjectId Create(string sectionViewName, ObjectId sampleLineId, Point3d location, ObjectId sectionViewStyleId, ObjectId sectionViewBandSetStyleId)
        {
            SectionView view = new SectionView { Name = sectionViewName, SampleLineId = sampleLineId, Location = location, StyleId = sectionViewStyleId, BandSetStyleId = sectionViewBandSetStyleId };
            return sampleLineId.Database.ModelSpace.AppendEntity(view);
        }
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public class SectionStyle : StyleBase
    {
        internal override object CreateAcadObject() => new AeccSectionStyle(this);
    }

    public class SectionViewStyle : StyleBase
    {
        internal override object CreateAcadObject() => new AeccSectionViewStyle(this);
    }

    public class SectionViewBandSetStyle : StyleBase
    {
        internal override object CreateAcadObject() => new AeccSectionViewBandStyleSet(this);
    }

    public class SectionStyleCollection : StyleCollectionBase
    {
        internal SectionStyleCollection(Database database) : base(database.m_objects.OfType<SectionStyle>())
        {
        }
    }

    public class SectionViewStyleCollection : StyleCollectionBase
    {
        internal SectionViewStyleCollection(Database database) : base(database.m_objects.OfType<SectionViewStyle>())
        {
        }
    }

    public class SectionViewBandSetStyleCollection : StyleCollectionBase
    {
        internal SectionViewBandSetStyleCollection(Database database) : base(database.m_objects.OfType<SectionViewBandSetStyle>())
        {
        }
    }

    public partial class StylesRoot
    {
        public SectionStyleCollection SectionStyles => new SectionStyleCollection(m_database);
        public SectionViewStyleCollection SectionViewStyles => new SectionViewStyleCollection(m_database);
        public SectionViewBandSetStyleCollection SectionViewBandSetStyles => new SectionViewBandSetStyleCollection(m_database);
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        internal Database Database => m_database;
    }
}
