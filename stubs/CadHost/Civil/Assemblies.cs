// Stand-in for the civil host's assemblies and subassemblies (Autodesk.Civil.DatabaseServices): a
// subassembly of the assembly its AssemblyId names, with the codes of its points, links and shapes
// as child elements in the drawing file (<Point Codes="Crown,ETW" />, <Link ..>, <Shape ..>); and
// what a corridor's baseline regions say of their assembly and stations (<BaselineRegion
// Name=".." StartStation=".." EndStation=".." AssemblyId="handle">, the stations the baseline's
// alignment's ends unless given) and whether a baseline follows a feature line
// (FeatureLineBased="True").
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using CadHost;

namespace Autodesk.Civil.DatabaseServices
{
    public class Assembly : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string DisplayName { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
        public string CodeSetStyleName { get; set; } = string.Empty;
    }

    public class CodeCollection : List<string>
    {
    }

    /// <summary>A point, link or shape of a subassembly, with its codes.</summary>
    public abstract class SubassemblyPart
    {
        public CodeCollection Codes { get; } = new CodeCollection();
    }

    public class Point : SubassemblyPart
    {
    }

    public class Link : SubassemblyPart
    {
    }

    public class Shape : SubassemblyPart
    {
    }

    public class PointCollection : List<Point>
    {
    }

    public class LinkCollection : List<Link>
    {
    }

    public class ShapeCollection : List<Shape>
    {
    }

    public class Subassembly : Entity, IDrawingFileChildren
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
        public string CodeSetStyleName { get; set; } = string.Empty;
        public ObjectId AssemblyId { get; set; }
        public PointCollection Points { get; } = new PointCollection();
        public LinkCollection Links { get; } = new LinkCollection();
        public ShapeCollection Shapes { get; } = new ShapeCollection();

        void IDrawingFileChildren.Read(XElement element)
        {
            foreach (XElement child in element.Elements())
            {
                SubassemblyPart part = child.Name.LocalName == "Point" ? new Point() : child.Name.LocalName == "Link" ? (SubassemblyPart)new Link() : new Shape();
                part.Codes.AddRange(((string)child.Attribute("Codes") ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
                if (part is Point)
                    Points.Add((Point)part);
                else if (part is Link)
                    Links.Add((Link)part);
                else
                    Shapes.Add((Shape)part);
            }
        }

        IEnumerable<XElement> IDrawingFileChildren.Write() =>
            Points.Concat<SubassemblyPart>(Links).Concat(Shapes).Select(p => new XElement(p.GetType().Name, new XAttribute("Codes", string.Join(",", p.Codes))));
    }

    public partial class BaselineRegion
    {
        public string Name { get; internal set; } = string.Empty;
        public double StartStation { get; internal set; }
        public double EndStation { get; internal set; }
        public ObjectId AssemblyId { get; internal set; }
    }

    public partial class Baseline
    {
        internal bool m_featureLineBased;

        public bool IsFeatureLineBased() => m_featureLineBased;
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection AssemblyCollection => DrawingObjects.Ids<Assembly>(m_database);
        public ObjectIdCollection SubassemblyCollection => DrawingObjects.Ids<Subassembly>(m_database);
    }
}
