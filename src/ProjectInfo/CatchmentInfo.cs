namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A catchment of a drawing, as a "Catchment" element with only the base attributes.
    /// </summary>
    public class CatchmentInfo : BaseInfo
    {

        public CatchmentInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sLayer, string sDrawing)
        {
            xml = xmlDoc.CreateElement("Catchment");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Layer = sLayer;
            Drawing = sDrawing;
        }
    }
}
