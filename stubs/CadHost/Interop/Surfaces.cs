// Stand-in for the civil host's automation API of surfaces (Autodesk.AECC.Interop.Land): the
// drawing's surfaces, wrapping the managed ones (Civil/TinSurfaces.cs): TIN surfaces made from
// creation data, their breaklines and outer boundaries from drawing entities, volume surfaces,
// extents, update, watershed analysis and erasing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using AcRx = Autodesk.AutoCAD.Runtime;
using Surface = Autodesk.Civil.DatabaseServices.Surface;

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccSurfaces Surfaces { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocument
    {
        public AeccSurfaces Surfaces => new AeccSurfaces(Document.Database);
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public partial class AcadEntity
    {
        public void Erase() => m_entity.Erase();
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public enum AeccSurfaceType
    {
        aecckTinSurface,
        aecckTinVolumeSurface
    }

    public enum AeccBoundaryType
    {
        aeccBoundaryOuter
    }

    /// <summary>What a new TIN surface is: its name, description, layer and style (by name).</summary>
    public class AeccTinCreationData
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Layer { get; set; }
        public string BaseLayer { get; set; }
        public string Style { get; set; }
    }

    public class AeccTinVolumeCreationData : AeccTinCreationData
    {
        public AeccSurface BaseSurface { get; set; }
        public AeccSurface ComparisonSurface { get; set; }
    }

    public partial class AeccSurfaces : IEnumerable
    {
        private readonly Database m_database;

        internal AeccSurfaces(Database database)
        {
            m_database = database;
        }

        private IEnumerable<AeccSurface> All => m_database.m_objects.OfType<Surface>().Where(s => !s.IsErased).Select(s => (AeccSurface)s.AcadObject);

        public int Count => All.Count();

        /// <summary>The surface of that name, or at that place.</summary>
        public AeccSurface Item(object Index) => Index is string ? All.First(s => s.Name == (string)Index) : All.ElementAt(Convert.ToInt32(Index));

        public AeccTinSurface AddTinSurface(AeccTinCreationData pCreationData) => (AeccTinSurface)Add(new TinSurface(), pCreationData);

        public AeccTinVolumeSurface AddTinVolumeSurface(AeccTinVolumeCreationData pCreationData)
        {
            return (AeccTinVolumeSurface)Add(new TinVolumeSurface { BaseSurfaceId = pCreationData.BaseSurface.m_surface.ObjectId, ComparisonSurfaceId = pCreationData.ComparisonSurface.m_surface.ObjectId }, pCreationData);
        }

        private AeccSurface Add(Surface surface, AeccTinCreationData data)
        {
            surface.Name = data.Name;
            surface.Description = data.Description ?? string.Empty;
            surface.Layer = data.Layer ?? surface.Layer;
            surface.StyleId = m_database.m_objects.OfType<SurfaceStyle>().FirstOrDefault(s => !s.IsErased && s.Name == data.Style)?.ObjectId ?? ObjectId.Null;
            m_database.ModelSpace.AppendEntity(surface);
            return (AeccSurface)surface.AcadObject;
        }

        public IEnumerator GetEnumerator() => All.ToList().GetEnumerator();
    }

    public abstract partial class AeccSurface
    {
        internal readonly Surface m_surface;

        private protected AeccSurface(Surface surface)
        {
            m_surface = surface;
        }

        public string Name => m_surface.Name;
        public string Description => m_surface.Description;
        public AeccSurfaceType Type => m_surface.IsVolumeSurface ? AeccSurfaceType.aecckTinVolumeSurface : AeccSurfaceType.aecckTinSurface;

        /// <summary>The surface's points (its triangles' vertices), x, y, z one after the other.</summary>
        public double[] Points => m_surface.Triangulation.Vertices.SelectMany(p => new[] { p.X, p.Y, p.Z }).ToArray();

        public AeccSurfaceAnalysis SurfaceAnalysis => new AeccSurfaceAnalysis(m_surface);

        /// <summary>Whether the surface is a data shortcut's reference, as the drawing file says.</summary>
        public bool IsReferenceObject() => m_surface.IsReferenceObject;

        /// <summary>The lowest and highest x, y, z of the surface's points (double[3] each); a surface without points has none.</summary>
        public void GetBoundingBox(out object pMinPoint, out object pMaxPoint)
        {
            List<Point3d> points = m_surface.Triangulation.Vertices.ToList();
            if (points.Count == 0)
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput, "The surface " + Name + " has no points");
            pMinPoint = new[] { points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z) };
            pMaxPoint = new[] { points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z) };
        }

        public void Update() => m_surface.Rebuild();

        public void Erase() => m_surface.Erase();
    }

    public partial class AeccTinSurface : AeccSurface
    {
        internal AeccTinSurface(TinSurface surface) : base(surface)
        {
        }

        public long ObjectID => (long)m_surface.ObjectId.OldIdPtr;
        public AeccSurfaceBreaklines Breaklines => new AeccSurfaceBreaklines((TinSurface)m_surface);
        public AeccSurfaceBoundaries Boundaries => new AeccSurfaceBoundaries((TinSurface)m_surface);
    }

    public class AeccTinVolumeSurface : AeccSurface
    {
        internal AeccTinVolumeSurface(TinVolumeSurface surface) : base(surface)
        {
        }
    }

    public class AeccSurfaceBreaklines
    {
        private readonly TinSurface m_surface;

        internal AeccSurfaceBreaklines(TinSurface surface)
        {
            m_surface = surface;
        }

        /// <summary>Each entity (an AcadEntity[]) becomes a breakline; the surface is built again when next needed.</summary>
        public void AddStandardBreakline(object pEntities, string Description, double MidOrdinateDistance)
        {
            // Description and MidOrdinateDistance are ignored in this stub, which takes each
            // entity's vertices as they are. In the host, the mid-ordinate distance sets how
            // finely curved segments are divided, and the breakline keeps its description.
            foreach (AcadEntity entity in (AcadEntity[])pEntities)
                m_surface.m_breaklines.Add(TinSurface.Vertices(entity.m_entity));
            m_surface.OutOfDate();
        }
    }

    public class AeccSurfaceBoundaries
    {
        private readonly TinSurface m_surface;

        internal AeccSurfaceBoundaries(TinSurface surface)
        {
            m_surface = surface;
        }

        /// <summary>The entity's vertices, closed, become an outer boundary: the triangles outside it go.</summary>
        public void Add(object pBoundaryEntity, string Name, AeccBoundaryType Type, bool NonDestructive, double MidOrdinateDistance)
        {
            // Name, Type and NonDestructive are ignored in this stub. In the host, NonDestructive
            // chooses whether triangles that cross the boundary are clipped at it.
            m_surface.m_outerBoundaries.Add(TinSurface.Vertices(((AcadEntity)pBoundaryEntity).m_entity));
            m_surface.OutOfDate();
        }
    }

    public class AeccSurfaceAnalysis
    {
        internal AeccSurfaceAnalysis(Surface surface)
        {
            WatershedAnalysis = new AeccSurfaceAnalysisWatershed(surface);
        }

        public AeccSurfaceAnalysisWatershed WatershedAnalysis { get; }
    }

    public class AeccSurfaceAnalysisWatershed
    {
        private readonly Surface m_surface;

        internal AeccSurfaceAnalysisWatershed(Surface surface)
        {
            m_surface = surface;
        }

        /// <summary>Finds the surface's drain targets, which its style can draw.</summary>
        public void CalculateWatersheds() => m_surface.CalculateWatersheds();
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class TinSurface
    {
        internal override object CreateAcadObject() => new AeccTinSurface(this);
    }

    public partial class TinVolumeSurface
    {
        internal override object CreateAcadObject() => new AeccTinVolumeSurface(this);
    }
}
