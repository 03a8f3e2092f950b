// Stand-in for the civil host's pipe networks and catchments (Autodesk.Civil.DatabaseServices): a
// network holds the pipes and structures whose NetworkId names it (<Pipe NetworkId="handle"
// StartStructureId="handle" ..> in the drawing file, after its network and structures). A
// network's reference objects, parts list, layers and label styles are kept by name.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    public class Network : DBObject
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public bool IsReferenceObject { get; set; }
        public string ReferenceAlignmentName { get; set; } = string.Empty;
        public string ReferenceSurfaceName { get; set; } = string.Empty;
        public string PartsListName { get; set; } = string.Empty;
        public string PipeNetworkSectionLayerName { get; set; } = string.Empty;
        public string PipePlanLayerName { get; set; } = string.Empty;
        public string PipeProfileLayerName { get; set; } = string.Empty;
        public string StructurePlanLayerName { get; set; } = string.Empty;
        public string StructureProfileLayerName { get; set; } = string.Empty;
        /// <summary>The label styles; null when the network has none.</summary>
        public string PipePlanLabelStyleName { get; set; }
        public string PipeProfileLabelStyleName { get; set; }
        public string StructurePlanLabelStyleName { get; set; }
        public string StructureProfileLabelStyleName { get; set; }

        public ObjectIdCollection GetPipeIds() => DrawingObjects.Ids<Pipe>(Database, p => p.NetworkId == ObjectId);
        public ObjectIdCollection GetStructureIds() => DrawingObjects.Ids<Structure>(Database, s => s.NetworkId == ObjectId);
    }

    /// <summary>A part of a pipe network.</summary>
    public abstract class Part : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
        public string RefAlignmentName { get; set; } = string.Empty;
        public string RefSurfaceName { get; set; } = string.Empty;
        public string RuleSetStyleName { get; set; } = string.Empty;
        public ObjectId NetworkId { get; set; }
        public string NetworkName => ((Network)NetworkId.GetObject(OpenMode.ForRead)).Name;
    }

    public class Pipe : Part
    {
        public ObjectId StartStructureId { get; set; }
        public ObjectId EndStructureId { get; set; }
    }

    public class Structure : Part
    {
        public ObjectId Id => ObjectId;
    }

    [DxfName("AECC_CATCHMENT")]
    public class Catchment : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection GetPipeNetworkIds() => DrawingObjects.Ids<Network>(m_database);
    }
}
