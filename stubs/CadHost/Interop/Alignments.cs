// Stand-in for the civil host's automation alignments (Autodesk.AECC.Interop.Land): a view of the
// drawing's alignment (Autodesk.Civil.DatabaseServices.Alignment) and its geometry points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.AECC.Interop.Land
{
    public enum AeccStationType
    {
        aeccAll,
        aeccMajor,
        aeccGeometryPoint
    }

    /// <summary>The kinds of geometry points: the ends, a PI of two tangents, a curve's PI, a spiral's PI, and where a curve begins and ends.</summary>
    public enum AeccGeometryPointType
    {
        aeccBegOfAlign,
        aeccEndOfAlign,
        aeccPI,
        aeccCPI,
        aeccSPI,
        aeccPC,
        aeccPT
    }

    public class AeccAlignmentStation
    {
        public double Station { get; internal set; }
        public AeccStationType Type { get; internal set; }
        public AeccGeometryPointType GeometryPointType { get; internal set; }
        public double Northing { get; internal set; }
        public double Easting { get; internal set; }
    }

    public class AeccAlignmentStations : IEnumerable
    {
        internal readonly List<AeccAlignmentStation> m_stations = new List<AeccAlignmentStation>();

        public int Count => m_stations.Count;
        public IEnumerator GetEnumerator() => m_stations.GetEnumerator();
    }

    public class AeccAlignment
    {
        internal AeccAlignment(Alignment alignment)
        {
            Alignment = alignment;
        }

        internal Alignment Alignment { get; }

        public long ObjectID => (long)Alignment.ObjectId.OldIdPtr;
        public string Name => Alignment.Name;
        public double StartingStation => Alignment.StartingStation;
        public double EndingStation => Alignment.EndingStation;

        public string GetStationStringWithEquations(double Station) => Alignment.GetStationStringWithEquations(Station);

        public void PointLocation(double Station, double Offset, out double Easting, out double Northing)
        {
            Easting = Northing = 0;
            Alignment.PointLocation(Station, Offset, ref Easting, ref Northing);
        }

        /// <summary>
        /// The geometry points in station order: the begin and end, each PI of two tangents, and
        /// each curve's PC, PI and PT. Major and minor stations are not produced.
        /// </summary>
        public AeccAlignmentStations GetStations(AeccStationType StationType, double MajorInterval, double MinorInterval)
        {
            AeccAlignmentStations stations = new AeccAlignmentStations();
            List<AlignmentEntity> entities = Alignment.Entities.m_entities;
            for (int i = 0; i < entities.Count; i++)
            {
                AlignmentEntity entity = entities[i];
                if (i == 0)
                    Add(stations, entity.StartStation, entity.StartPoint, AeccGeometryPointType.aeccBegOfAlign);
                else if (entity is AlignmentArc)
                    Add(stations, entity.StartStation, entity.StartPoint, AeccGeometryPointType.aeccPC);
                else if (entities[i - 1] is AlignmentLine)
                    Add(stations, entity.StartStation, entity.StartPoint, AeccGeometryPointType.aeccPI);
                AlignmentArc arc = entity as AlignmentArc;
                if (arc != null)
                {
                    // The curve's PI is where its tangents meet, a tangent length from each end.
                    double tangent = arc.Radius * Math.Tan(arc.Delta / 2);
                    Vector2d d;
                    arc.PointAt(0, out d);
                    Add(stations, arc.StartStation + tangent, new Point2d(arc.StartPoint.X + d.X * tangent, arc.StartPoint.Y + d.Y * tangent), AeccGeometryPointType.aeccCPI);
                    if (i + 1 < entities.Count)
                        Add(stations, arc.EndStation, arc.EndPoint, AeccGeometryPointType.aeccPT);
                }
                if (i == entities.Count - 1)
                    Add(stations, entity.EndStation, entity.EndPoint, AeccGeometryPointType.aeccEndOfAlign);
            }
            stations.m_stations.Sort((a, b) => a.Station.CompareTo(b.Station));
            return stations;
        }

        private static void Add(AeccAlignmentStations stations, double station, Point2d point, AeccGeometryPointType type)
        {
            stations.m_stations.Add(new AeccAlignmentStation { Station = station, Type = AeccStationType.aeccGeometryPoint, GeometryPointType = type, Northing = point.Y, Easting = point.X });
        }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Alignment
    {
        internal override object CreateAcadObject() => new AECC.Interop.Land.AeccAlignment(this);
    }
}
