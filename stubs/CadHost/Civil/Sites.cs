// Stand-in for the civil host's sites (Autodesk.Civil.DatabaseServices): a site holds the parcels,
// feature lines and alignments whose SiteId names it (<Parcel SiteId="handle" ..> in the drawing
// file, after its <Site>).
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    public class Site : DBObject
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;

        public ObjectIdCollection GetParcelIds() => DrawingObjects.Ids<Parcel>(Database, p => p.SiteId == ObjectId);
        public ObjectIdCollection GetFeatureLineIds() => DrawingObjects.Ids<FeatureLine>(Database, f => f.SiteId == ObjectId);
        public ObjectIdCollection GetAlignmentIds() => DrawingObjects.Ids<Alignment>(Database, a => a.SiteId == ObjectId);
    }

    public class Parcel : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
        public int Number { get; set; }
        public ObjectId SiteId { get; set; }
    }

    public class FeatureLine : Entity
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string StyleName { get; set; } = string.Empty;
        public ObjectId SiteId { get; set; }
    }

    public partial class Alignment
    {
        /// <summary>The site the alignment is in; none unless given.</summary>
        public ObjectId SiteId { get; set; }
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection GetSiteIds() => DrawingObjects.Ids<Site>(m_database);
    }
}
