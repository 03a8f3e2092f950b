// Stand-in for the civil host's named drawing objects that a project summary lists
// (Autodesk.Civil.DatabaseServices): the style name of an object and whether it is a reference
// (IsReferenceObject, an object the drawing takes from a data shortcut), alignment types, profile
// views and sample line groups of an alignment, intersections, view frame groups, survey networks
// and the civil host's point clouds in the drawing. Styles other than a surface's are kept by name.
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices
{
    internal static class DrawingObjects
    {
        /// <summary>The ids of the drawing's objects of the type (that match), in the order they were made.</summary>
        internal static ObjectIdCollection Ids<T>(Database database, Func<T, bool> match = null) where T : DBObject
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            foreach (T obj in database.m_objects.OfType<T>().Where(o => !o.IsErased && (match == null || match(o))))
                ids.Add(obj.ObjectId);
            return ids;
        }
    }

    public enum AlignmentType
    {
        Centerline,
        Offset,
        CurbReturn,
        Utility
    }

    public partial class Alignment
    {
        public AlignmentType AlignmentType { get; set; }
        public string StyleName { get; set; } = string.Empty;
        public bool IsReferenceObject { get; set; }

        public ObjectIdCollection GetProfileViewIds() => DrawingObjects.Ids<ProfileView>(Database, v => v.AlignmentId == ObjectId);
        public ObjectIdCollection GetSampleLineGroupIds() => DrawingObjects.Ids<SampleLineGroup>(Database, g => g.AlignmentId == ObjectId);
    }

    public partial class Profile
    {
        public string StyleName { get; set; } = string.Empty;
        public bool IsReferenceObject { get; set; }
    }

    /// <summary>A profile view of an alignment's profiles.</summary>
    public class ProfileView : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
        public bool IsReferenceObject { get; set; }
        public ObjectId AlignmentId { get; set; }
    }

    public partial class SampleLineGroup
    {
        public string Description { get; set; } = string.Empty;
        public bool IsReferenceObject { get; set; }

        public ObjectIdCollection GetSampleLineIds() => DrawingObjects.Ids<SampleLine>(Database, l => l.GroupId == ObjectId);
    }

    public abstract partial class Surface
    {
        /// <summary>The name of the surface's style; empty without one.</summary>
        public string StyleName => ((StyleBase)StyleId.Object)?.Name ?? string.Empty;
        public bool IsReferenceObject { get; set; }
    }

    /// <summary>Declared for the types a surface is told apart by; the stand-in has no grid surfaces.</summary>
    public abstract class GridSurface : Surface
    {
    }

    public abstract class GridVolumeSurface : Surface
    {
    }

    public partial class Corridor
    {
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
        public bool IsReferenceObject { get; set; }
    }

    public class Intersection : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
    }

    public class ViewFrameGroup : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
        public bool IsReferenceObject { get; set; }
    }

    public partial class SurveyFigure
    {
        public string StyleName { get; set; } = string.Empty;
    }

    /// <summary>A survey network inserted in the drawing.</summary>
    [DxfName("AECC_SVNETWORK")]
    public class SurveyNetworkEntity : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
    }

    /// <summary>A point cloud of the civil host: a point cloud with a name.</summary>
    public class PointCloudEntity : PointCloud
    {
        public string Name { get; set; } = string.Empty;
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection GetIntersectionIds() => DrawingObjects.Ids<Intersection>(m_database);
        public ObjectIdCollection GetViewFrameGroupIds() => DrawingObjects.Ids<ViewFrameGroup>(m_database);
    }
}
