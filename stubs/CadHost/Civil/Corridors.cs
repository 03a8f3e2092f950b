// Stand-in for the civil host's corridors (Autodesk.Civil.DatabaseServices). The stand-in doesn't
// model corridors: a corridor's surfaces and calculated points are data of the drawing file. A
// <Corridor> holds <CorridorSurface SurfaceId="handle" /> elements and <Baseline AlignmentId="handle"
// ProfileId="handle"> elements, each with its <BaselineRegion>, <AppliedAssembly> and
// <AppliedSubassembly> elements down to the <CalculatedPoint CorridorCodes="ETW,EOP"
// StationOffsetElevationToBaseline="station,offset,elevation" /> elements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CadHost;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>
    /// A point of an applied subassembly: its codes, and its station and offset on the baseline
    /// with its elevation above the baseline's profile.
    /// </summary>
    public class CalculatedPoint
    {
        public List<string> CorridorCodes { get; } = new List<string>();
        public Point3d StationOffsetElevationToBaseline { get; internal set; }
    }

    public class AppliedSubassembly
    {
        public List<CalculatedPoint> Points { get; } = new List<CalculatedPoint>();
    }

    public class AppliedAssembly
    {
        internal readonly List<AppliedSubassembly> m_subassemblies = new List<AppliedSubassembly>();

        public AppliedSubassembly[] GetAppliedSubassemblies() => m_subassemblies.ToArray();
    }

    public partial class BaselineRegion
    {
        public List<AppliedAssembly> AppliedAssemblies { get; } = new List<AppliedAssembly>();
    }

    /// <summary>A baseline: its alignment, and that alignment's profile.</summary>
    public partial class Baseline
    {
        public ObjectId AlignmentId { get; internal set; }
        public ObjectId ProfileId { get; internal set; }
        public List<BaselineRegion> BaselineRegions { get; } = new List<BaselineRegion>();
    }

    public class BaselineCollection : List<Baseline>
    {
    }

    public partial class Corridor : Entity, IDrawingFileChildren
    {
        public string Name { get; set; } = string.Empty;
        public BaselineCollection Baselines { get; } = new BaselineCollection();

        /// <summary>The codes of the corridor's points, each once.</summary>
        public string[] GetPointCodes()
        {
            return Baselines.SelectMany(b => b.BaselineRegions).SelectMany(r => r.AppliedAssemblies).SelectMany(a => a.m_subassemblies)
                .SelectMany(s => s.Points).SelectMany(p => p.CorridorCodes).Distinct().ToArray();
        }

        // The child elements, each of the one kind its parent holds.
        private static IEnumerable<XElement> Children(XElement element, string name)
        {
            XElement other = element.Elements().FirstOrDefault(e => e.Name.LocalName != name);
            if (other != null)
                throw new FormatException("A " + element.Name.LocalName + " holds no " + other.Name.LocalName);
            return element.Elements();
        }

        void IDrawingFileChildren.Read(XElement element)
        {
            foreach (XElement child in element.Elements())
            {
                ObjectId Id(string name) => (ObjectId)DrawingFile.Parse((string)child.Attribute(name), typeof(ObjectId), Database);
                if (child.Name.LocalName == "CorridorSurface")
                {
                    CorridorSurfaces.Add(new CorridorSurface { SurfaceId = Id("SurfaceId") });
                    continue;
                }
                if (child.Name.LocalName != "Baseline")
                    throw new FormatException("A Corridor holds no " + child.Name.LocalName);
                Baseline baseline = new Baseline { AlignmentId = Id("AlignmentId"), ProfileId = Id("ProfileId"), m_featureLineBased = (bool?)child.Attribute("FeatureLineBased") ?? false };
                Alignment alignment = (Alignment)baseline.AlignmentId.Object;
                foreach (XElement r in Children(child, "BaselineRegion"))
                {
                    BaselineRegion region = new BaselineRegion
                    {
                        Name = (string)r.Attribute("Name") ?? string.Empty,
                        StartStation = (double?)r.Attribute("StartStation") ?? alignment.StartingStation,
                        EndStation = (double?)r.Attribute("EndStation") ?? alignment.EndingStation,
                        AssemblyId = r.Attribute("AssemblyId") == null ? ObjectId.Null : (ObjectId)DrawingFile.Parse((string)r.Attribute("AssemblyId"), typeof(ObjectId), Database)
                    };
                    foreach (XElement a in Children(r, "AppliedAssembly"))
                    {
                        AppliedAssembly assembly = new AppliedAssembly();
                        foreach (XElement s in Children(a, "AppliedSubassembly"))
                        {
                            AppliedSubassembly subassembly = new AppliedSubassembly();
                            foreach (XElement p in Children(s, "CalculatedPoint"))
                            {
                                double[] c = ((string)p.Attribute("StationOffsetElevationToBaseline")).Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                                CalculatedPoint point = new CalculatedPoint { StationOffsetElevationToBaseline = new Point3d(c[0], c[1], c[2]) };
                                point.CorridorCodes.AddRange(((string)p.Attribute("CorridorCodes")).Split(','));
                                subassembly.Points.Add(point);
                            }
                            assembly.m_subassemblies.Add(subassembly);
                        }
                        region.AppliedAssemblies.Add(assembly);
                    }
                    baseline.BaselineRegions.Add(region);
                }
                Baselines.Add(baseline);
            }
        }

        IEnumerable<XElement> IDrawingFileChildren.Write()
        {
            Func<Point3d, string> format = p => string.Join(",", new[] { p.X, p.Y, p.Z }.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
            return CorridorSurfaces.Select(c => new XElement("CorridorSurface", new XAttribute("SurfaceId", c.SurfaceId.Handle.ToString()))).Concat(
                Baselines.Select(b => new XElement("Baseline", new XAttribute("AlignmentId", b.AlignmentId.Handle.ToString()), new XAttribute("ProfileId", b.ProfileId.Handle.ToString()),
                b.m_featureLineBased ? new XAttribute("FeatureLineBased", true) : null,
                b.BaselineRegions.Select(r => new XElement("BaselineRegion", new XAttribute("Name", r.Name), new XAttribute("StartStation", r.StartStation), new XAttribute("EndStation", r.EndStation),
                    r.AssemblyId.IsNull ? null : new XAttribute("AssemblyId", r.AssemblyId.Handle.ToString()), r.AppliedAssemblies.Select(a => new XElement("AppliedAssembly",
                    a.m_subassemblies.Select(s => new XElement("AppliedSubassembly", s.Points.Select(p => new XElement("CalculatedPoint",
                        new XAttribute("CorridorCodes", string.Join(",", p.CorridorCodes)),
                        new XAttribute("StationOffsetElevationToBaseline", format(p.StationOffsetElevationToBaseline)))))))))))));
        }
    }
}

// CorridorUtilities imports these namespaces without using a type of theirs; an internal marker
// makes each exist, and hides no name of the plug-in's.
namespace Autodesk.AutoCAD.Colors
{
    internal static class Marker
    {
    }
}

namespace Autodesk.Civil.Geometry
{
    internal static class Marker
    {
    }
}
