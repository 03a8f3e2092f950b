namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// An intersection of a drawing, as an "Intersection" element with only the base attributes.
    /// </summary>
    public class IntersectionInfo : BaseInfo
    {

        public IntersectionInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sDrawing)
        {
            xml = xmlDoc.CreateElement("Intersection");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
        }
    }
}
