/*
 * Describes a point cloud as a "PointCloud" element from the given document, assigning name,
 * description, style, layer and drawing through inherited properties.
 */
namespace ProjectInfo
{
    using System.Xml;

    public class PointCloudInfo : BaseInfo
    {

        public PointCloudInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sLayer, string sDrawing)
        {
            xml = xmlDoc.CreateElement("PointCloud");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Layer = sLayer;
            Drawing = sDrawing;
        }
    }
}
