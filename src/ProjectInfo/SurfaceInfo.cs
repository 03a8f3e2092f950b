namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A surface of a drawing, as a "Surface" element; Type is written only when set after
    /// construction.
    /// </summary>
    public class SurfaceInfo : BaseInfo
    {

        private string m_sType = "";

        public SurfaceInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, bool bIsReference, string sDrawing)
        {
            xml = xmlDoc.CreateElement("Surface");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
            IsReference = bIsReference;
        }

        public string Type
        {
            get
            {
                return m_sType;
            }
            set
            {
                m_sType = value;
                xml.SetAttribute("Type", m_sType);
            }
        }
    }
}
