// Stand-in for the CAD host's drawing properties and point clouds (Autodesk.AutoCAD.DatabaseServices):
// the custom properties of the drawing's summary information, <CustomProperty Name=".." Value=".." />
// in the drawing file, and point cloud entities.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>A custom property of the drawing's summary information.</summary>
    internal class CustomProperty : DBObject
    {
        public string Name { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }

    public class DatabaseSummaryInfo
    {
        private readonly OrderedDictionary m_customProperties = new OrderedDictionary();

        internal DatabaseSummaryInfo(Database database)
        {
            foreach (CustomProperty property in database.m_objects.OfType<CustomProperty>().Where(p => !p.IsErased))
                m_customProperties[property.Name] = property.Value;
        }

        /// <summary>The custom properties by name, in the order the drawing holds them.</summary>
        public IDictionaryEnumerator CustomProperties => m_customProperties.GetEnumerator();
    }

    public partial class Database
    {
        public DatabaseSummaryInfo SummaryInfo => new DatabaseSummaryInfo(this);
    }

    /// <summary>A point cloud; the civil host's own point clouds are PointCloudEntity.</summary>
    [DxfName("ACDBPOINTCLOUD")]
    public class PointCloud : Entity
    {
    }
}
