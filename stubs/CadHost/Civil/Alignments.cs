// Stand-in for the civil host's alignments (Autodesk.Civil.DatabaseServices): a chain of lines and
// arcs, stationed from its starting station, with station equations. The drawing file holds an
// <Alignment> with its <Line>, <Arc> and <StationEquation> elements in order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using CadHost;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>
    /// The host's enumeration has further values for combined entities, such as
    /// spiral-curve-spiral. This stub also reads no spiral from the drawing file, since Read throws
    /// on any element but Line, Arc and StationEquation, so EntityType never gives Spiral here,
    /// unlike the host, whose alignments can hold spirals.
    /// </summary>
    public enum AlignmentEntityType
    {
        Line,
        Arc,
        Spiral
    }

    public enum SpiralCurveType
    {
        InCurve,
        OutCurve
    }

    public enum StationEquationType
    {
        Increasing,
        Decreasing
    }

    /// <summary>A part of an alignment entity; the stand-in's entities have none.</summary>
    public abstract class AlignmentSubEntity
    {
        public double EndStation { get; internal set; }
        public Point2d EndPoint { get; internal set; }
    }

    public abstract class AlignmentEntity
    {
        public abstract AlignmentEntityType EntityType { get; }
        public Point2d StartPoint { get; internal set; }
        public Point2d EndPoint { get; internal set; }
        public double StartStation { get; internal set; }
        public double EndStation => StartStation + Length;
        public abstract double Length { get; }

        // The point at a distance along the entity, with its forward direction.
        internal abstract Point2d PointAt(double distance, out Vector2d direction);

        // The distance along the entity of the point's foot, when the foot lies on it, and the
        // offset to the right of the direction of travel.
        internal abstract bool Project(Point2d point, out double distance, out double offset);

        internal abstract XElement ToXml();
    }

    public class AlignmentLine : AlignmentEntity
    {
        public override AlignmentEntityType EntityType => AlignmentEntityType.Line;
        public override double Length => StartPoint.GetDistanceTo(EndPoint);

        internal override Point2d PointAt(double distance, out Vector2d direction)
        {
            direction = new Vector2d((EndPoint.X - StartPoint.X) / Length, (EndPoint.Y - StartPoint.Y) / Length);
            return new Point2d(StartPoint.X + direction.X * distance, StartPoint.Y + direction.Y * distance);
        }

        internal override bool Project(Point2d point, out double distance, out double offset)
        {
            Vector2d d;
            PointAt(0, out d);
            distance = (point.X - StartPoint.X) * d.X + (point.Y - StartPoint.Y) * d.Y;
            offset = (point.X - StartPoint.X) * d.Y - (point.Y - StartPoint.Y) * d.X;
            return distance >= -1e-9 && distance <= Length + 1e-9;
        }

        internal override XElement ToXml() => new XElement("Line", new XAttribute("StartPoint", Alignment.Format(StartPoint)), new XAttribute("EndPoint", Alignment.Format(EndPoint)));
    }

    public class AlignmentArc : AlignmentEntity
    {
        public override AlignmentEntityType EntityType => AlignmentEntityType.Arc;
        public Point2d CenterPoint { get; internal set; }
        public bool Clockwise { get; internal set; }
        public double Radius => CenterPoint.GetDistanceTo(StartPoint);

        // The angle the arc turns through, from 0 to 2π.
        internal double Delta
        {
            get
            {
                double start = CenterPoint.GetVectorTo(StartPoint).Angle, end = CenterPoint.GetVectorTo(EndPoint).Angle;
                double delta = Clockwise ? start - end : end - start;
                return (delta % (2 * Math.PI) + 2 * Math.PI) % (2 * Math.PI);
            }
        }

        public override double Length => Radius * Delta;

        internal override Point2d PointAt(double distance, out Vector2d direction)
        {
            double angle = CenterPoint.GetVectorTo(StartPoint).Angle + (Clockwise ? -1 : 1) * distance / Radius;
            direction = Clockwise ? new Vector2d(Math.Sin(angle), -Math.Cos(angle)) : new Vector2d(-Math.Sin(angle), Math.Cos(angle));
            return new Point2d(CenterPoint.X + Radius * Math.Cos(angle), CenterPoint.Y + Radius * Math.Sin(angle));
        }

        internal override bool Project(Point2d point, out double distance, out double offset)
        {
            double start = CenterPoint.GetVectorTo(StartPoint).Angle, angle = CenterPoint.GetVectorTo(point).Angle;
            double turned = ((Clockwise ? start - angle : angle - start) % (2 * Math.PI) + 2 * Math.PI) % (2 * Math.PI);
            distance = turned * Radius;
            // The centre is on the left of a counter-clockwise arc, on the right of a clockwise one.
            double fromCenter = CenterPoint.GetDistanceTo(point);
            offset = Clockwise ? Radius - fromCenter : fromCenter - Radius;
            return turned <= Delta + 1e-12;
        }

        internal override XElement ToXml() => new XElement("Arc", new XAttribute("StartPoint", Alignment.Format(StartPoint)), new XAttribute("EndPoint", Alignment.Format(EndPoint)),
            new XAttribute("CenterPoint", Alignment.Format(CenterPoint)), new XAttribute("Clockwise", Clockwise));
    }

    public partial class AlignmentEntityCollection : IEnumerable
    {
        /// <summary>
        /// The host's collection can also add alignment entities through methods such as
        /// AddFixedLine and AddFixedCurve. This stub's collection has no such methods: it only
        /// counts, indexes and enumerates the lines and arcs that Read took from the drawing file.
        /// </summary>
        internal readonly List<AlignmentEntity> m_entities = new List<AlignmentEntity>();

        public int Count => m_entities.Count;
        public AlignmentEntity this[int index] => m_entities[index];
        public IEnumerator GetEnumerator() => m_entities.GetEnumerator();
    }

    public class StationEquation
    {
        public double RawStationBack { get; internal set; }
        public double StationBack { get; internal set; }
        public double StationAhead { get; internal set; }
        public StationEquationType EquationType { get; internal set; }
    }

    public class StationEquationCollection : IEnumerable
    {
        internal readonly List<StationEquation> m_equations = new List<StationEquation>();

        /// <summary>
        /// The host's collection can add station equations, and this stub's cannot. Its equations
        /// come only from the drawing file, and it gives only their count and enumeration.
        /// </summary>
        public int Count => m_equations.Count;
        public IEnumerator GetEnumerator() => m_equations.GetEnumerator();
    }

    public partial class Alignment : Entity, IDrawingFileChildren
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public double StartingStation { get; set; }
        public double EndingStation => StartingStation + Length;
        public double Length => Entities.m_entities.Sum(e => e.Length);
        public AlignmentEntityCollection Entities { get; } = new AlignmentEntityCollection();
        public StationEquationCollection StationEquations { get; } = new StationEquationCollection();

        /// <summary>The point at the station, offset to the right of the direction of travel.</summary>
        public void PointLocation(double station, double offset, ref double easting, ref double northing)
        {
            if (station < StartingStation - 1e-9 || station > EndingStation + 1e-9)
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput, "Station out of range");
            AlignmentEntity entity = Entities.m_entities.LastOrDefault(e => e.StartStation <= station + 1e-9) ?? Entities[0];
            Vector2d d;
            Point2d p = entity.PointAt(station - entity.StartStation, out d);
            easting = p.X + d.Y * offset;
            northing = p.Y - d.X * offset;
        }

        /// <summary>
        /// The station of the point's foot on the alignment and its offset (right positive), from
        /// the nearest entity the point lies beside.
        /// </summary>
        public void StationOffset(double easting, double northing, ref double station, ref double offset)
        {
            bool found = false;
            foreach (AlignmentEntity entity in Entities.m_entities)
            {
                double distance, entityOffset;
                if (entity.Project(new Point2d(easting, northing), out distance, out entityOffset) && (!found || Math.Abs(entityOffset) < Math.Abs(offset)))
                {
                    station = entity.StartStation + Math.Max(0, Math.Min(distance, entity.Length));
                    offset = entityOffset;
                    found = true;
                }
            }
            if (!found)
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput, "The point is beyond the alignment");
        }

        /// <summary>The station after the equations, as the ambient station settings write it.</summary>
        public string GetStationStringWithEquations(double rawStation)
        {
            double station = rawStation;
            StationEquation last = StationEquations.m_equations.Where(e => e.RawStationBack <= rawStation).OrderBy(e => e.RawStationBack).LastOrDefault();
            if (last != null)
                station = last.StationAhead + (last.EquationType == StationEquationType.Increasing ? 1 : -1) * (rawStation - last.RawStationBack);
            return CivilDocument.GetCivilDocument(Database).FormatStation(station);
        }

        internal static string Format(Point2d p) => p.X.ToString("R", CultureInfo.InvariantCulture) + "," + p.Y.ToString("R", CultureInfo.InvariantCulture);

        private static Point2d Point(XElement e, string name)
        {
            double[] c = ((string)e.Attribute(name)).Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new Point2d(c[0], c[1]);
        }

        void IDrawingFileChildren.Read(XElement element)
        {
            foreach (XElement child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "Line":
                        Entities.m_entities.Add(new AlignmentLine { StartPoint = Point(child, "StartPoint"), EndPoint = Point(child, "EndPoint") });
                        break;
                    case "Arc":
                        Entities.m_entities.Add(new AlignmentArc
                        {
                            StartPoint = Point(child, "StartPoint"),
                            EndPoint = Point(child, "EndPoint"),
                            CenterPoint = Point(child, "CenterPoint"),
                            Clockwise = (bool)child.Attribute("Clockwise")
                        });
                        break;
                    case "StationEquation":
                        StationEquations.m_equations.Add(new StationEquation
                        {
                            RawStationBack = (double)child.Attribute("RawStationBack"),
                            StationBack = (double)child.Attribute("StationBack"),
                            StationAhead = (double)child.Attribute("StationAhead"),
                            EquationType = (StationEquationType)Enum.Parse(typeof(StationEquationType), (string)child.Attribute("EquationType") ?? "Increasing")
                        });
                        break;
                    default:
                        throw new FormatException("An alignment holds no " + child.Name.LocalName);
                }
            }
            double station = StartingStation;
            foreach (AlignmentEntity entity in Entities.m_entities)
            {
                entity.StartStation = station;
                station += entity.Length;
            }
        }

        IEnumerable<XElement> IDrawingFileChildren.Write()
        {
            return Entities.m_entities.Select(e => e.ToXml()).Concat(StationEquations.m_equations.Select(e => new XElement("StationEquation",
                new XAttribute("RawStationBack", e.RawStationBack), new XAttribute("StationBack", e.StationBack),
                new XAttribute("StationAhead", e.StationAhead), new XAttribute("EquationType", e.EquationType))));
        }
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    using Autodesk.Civil.DatabaseServices;

    public partial class CivilDocument
    {
        public ObjectIdCollection GetAlignmentIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            foreach (Alignment alignment in m_database.m_objects.OfType<Alignment>().Where(a => !a.IsErased))
                ids.Add(alignment.ObjectId);
            return ids;
        }

        /// <summary>
        /// A station in the ambient station settings: its precision, and the delimiter before the
        /// last two digits of the whole stations (three in meters), 12+34.56 or 1+234.567.
        /// </summary>
        internal string FormatStation(double station)
        {
            AECC.Interop.Land.AeccSettingsStation settings = new AECC.Interop.Land.AeccSettingsStation(m_database);
            int precision = settings.Precision.Value;
            string digits = Math.Abs(Math.Round(station, precision)).ToString("F" + precision, CultureInfo.InvariantCulture);
            int whole = digits.IndexOf('.') < 0 ? digits.Length : digits.IndexOf('.');
            int after = settings.Unit.Value == AECC.Interop.Land.AeccCoordinateUnitType.aeccCoordinateUnitMeter ? 3 : 2;
            string delimiter;
            switch (settings.StationDelimiterCharacter.Value)
            {
                case AECC.Interop.Land.AeccStationDelimiterCharacterType.aeccStationDelimiterMinusSign:
                    delimiter = "-";
                    break;
                case AECC.Interop.Land.AeccStationDelimiterCharacterType.aeccStationDelimiterUnderscore:
                    delimiter = "_";
                    break;
                case AECC.Interop.Land.AeccStationDelimiterCharacterType.aeccStationDelimiterNone:
                    delimiter = "";
                    break;
                default:
                    delimiter = "+";
                    break;
            }
            digits = digits.Substring(0, whole).PadLeft(after + 1, '0') + digits.Substring(whole);
            whole = Math.Max(whole, after + 1);
            return (station < 0 ? "-" : "") + digits.Substring(0, whole - after) + delimiter + digits.Substring(whole - after);
        }
    }
}
