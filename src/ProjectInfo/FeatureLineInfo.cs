namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A feature line of a site, as a "FeatureLine" element with only the base attributes.
    /// </summary>
    public class FeatureLineInfo : BaseInfo
    {

        public FeatureLineInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sDrawing)
        {
            xml = xmlDoc.CreateElement("FeatureLine");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
        }
    }
}
