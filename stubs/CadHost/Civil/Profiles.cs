// Stand-in for the civil host's profiles (Autodesk.Civil.DatabaseServices): elevations along an
// alignment, from PVIs joined by straight grades and symmetric parabolic vertical curves. The
// drawing file holds a <Profile AlignmentId="handle"> after its alignment, with its
// <PVI Station=".." Elevation=".." CurveLength=".."/> elements in station order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using CadHost;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    public enum ProfileType
    {
        EG,
        FG,
        File,
        OffsetProfile,
        Superimposed,
        CorridorFeature,
        CurbReturnProfile
    }

    public enum PVIType
    {
        Tangent,
        ParabolaSymmetric
    }

    public enum VerticalCurveType
    {
        Crest,
        Sag
    }

    public abstract class ProfileEntity
    {
        public double StartStation { get; internal set; }
        public double EndStation { get; internal set; }
        public double Length => EndStation - StartStation;
    }

    /// <summary>A symmetric parabola about its PVI, joining the grades in and out.</summary>
    public partial class ProfileParabolaSymmetric : ProfileEntity
    {
        public double PVIStation { get; internal set; }
        public double PVIElevation { get; internal set; }
        public double GradeIn { get; internal set; }
        public double GradeOut { get; internal set; }
        public double GradeChange => GradeOut - GradeIn;
        /// <summary>The length per percent of grade change.</summary>
        public double K => Length / Math.Abs(GradeChange * 100);
        public VerticalCurveType CurveType => GradeChange < 0 ? VerticalCurveType.Crest : VerticalCurveType.Sag;

        internal double ElevationAt(double station)
        {
            double x = station - StartStation;
            return PVIElevation - GradeIn * Length / 2 + GradeIn * x + GradeChange / (2 * Length) * x * x;
        }
    }

    public partial class ProfilePVI
    {
        public double Station { get; internal set; }
        public double Elevation { get; internal set; }
        public PVIType PVIType => VerticalCurve == null ? PVIType.Tangent : PVIType.ParabolaSymmetric;
        public ProfileEntity VerticalCurve { get; internal set; }
    }

    public class ProfilePVICollection : IEnumerable
    {
        internal readonly List<ProfilePVI> m_pvis = new List<ProfilePVI>();

        public int Count => m_pvis.Count;
        public ProfilePVI this[int index] => m_pvis[index];
        public IEnumerator GetEnumerator() => m_pvis.GetEnumerator();
    }

    public partial class Profile : Entity, IDrawingFileChildren
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public ProfileType ProfileType { get; set; } = ProfileType.FG;
        public ObjectId AlignmentId { get; set; }
        public ProfilePVICollection PVIs { get; } = new ProfilePVICollection();
        public double StartingStation => PVIs[0].Station;
        public double EndingStation => PVIs[PVIs.Count - 1].Station;

        /// <summary>The elevation at the station: on a vertical curve where one spans it, else on the grade.</summary>
        public double ElevationAt(double station)
        {
            if (PVIs.Count < 2 || station < StartingStation - 1e-9 || station > EndingStation + 1e-9)
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput, "Station out of range");
            ProfileParabolaSymmetric curve = PVIs.m_pvis.Select(p => p.VerticalCurve).OfType<ProfileParabolaSymmetric>()
                .FirstOrDefault(c => station >= c.StartStation && station <= c.EndStation);
            if (curve != null)
                return curve.ElevationAt(station);
            int i = Math.Max(1, PVIs.m_pvis.FindIndex(p => p.Station >= station));
            ProfilePVI a = PVIs[i - 1], b = PVIs[i];
            return a.Elevation + (b.Elevation - a.Elevation) / (b.Station - a.Station) * (station - a.Station);
        }

        void IDrawingFileChildren.Read(XElement element)
        {
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName != "PVI")
                    throw new FormatException("A profile holds no " + child.Name.LocalName);
                PVIs.m_pvis.Add(new ProfilePVI { Station = (double)child.Attribute("Station"), Elevation = (double)child.Attribute("Elevation") });
            }
            List<ProfilePVI> pvis = PVIs.m_pvis;
            foreach (XElement child in element.Elements())
            {
                int i = pvis.FindIndex(p => p.Station == (double)child.Attribute("Station"));
                double length = (double?)child.Attribute("CurveLength") ?? 0;
                if (length > 0 && i > 0 && i < pvis.Count - 1)
                {
                    ProfilePVI pvi = pvis[i];
                    // The stub makes every vertical curve a symmetric parabola centred on the PVI.
                    // The civil host also has circular and asymmetric parabolic vertical curves
                    // (ProfileCircular, ProfileParabolaAsymmetric), which this stub never creates.
                    ProfileParabolaSymmetric curve = new ProfileParabolaSymmetric
                    {
                        StartStation = pvi.Station - length / 2,
                        EndStation = pvi.Station + length / 2,
                        PVIStation = pvi.Station,
                        PVIElevation = pvi.Elevation,
                        GradeIn = (pvi.Elevation - pvis[i - 1].Elevation) / (pvi.Station - pvis[i - 1].Station),
                        GradeOut = (pvis[i + 1].Elevation - pvi.Elevation) / (pvis[i + 1].Station - pvi.Station)
                    };
                    curve.Read(child);
                    pvi.VerticalCurve = curve;
                }
            }
        }

        IEnumerable<XElement> IDrawingFileChildren.Write()
        {
            return PVIs.m_pvis.Select(p => new XElement("PVI", new XAttribute("Station", p.Station), new XAttribute("Elevation", p.Elevation),
                p.VerticalCurve == null ? null : new XAttribute("CurveLength", p.VerticalCurve.Length),
                (p.VerticalCurve as ProfileParabolaSymmetric)?.Write()));
        }
    }

    public partial class ProfileParabolaSymmetric
    {
        // What the drawing file says of the curve beyond its length; nothing in this part.
        partial void ReadCriteria(XElement pvi);
        partial void WriteCriteria(List<XAttribute> attributes);

        internal void Read(XElement pvi) => ReadCriteria(pvi);

        internal IEnumerable<XAttribute> Write()
        {
            List<XAttribute> attributes = new List<XAttribute>();
            WriteCriteria(attributes);
            return attributes;
        }
    }

    public partial class Alignment
    {
        public ObjectIdCollection GetProfileIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            foreach (Profile profile in Database.m_objects.OfType<Profile>().Where(p => !p.IsErased && p.AlignmentId == ObjectId))
                ids.Add(profile.ObjectId);
            return ids;
        }
    }
}
