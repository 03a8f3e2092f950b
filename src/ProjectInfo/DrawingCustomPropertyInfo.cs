namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// One custom property of a drawing's summary information, as a "CustomProperty" element.
    /// </summary>
    public class DrawingCustomPropertyInfo : BaseInfo
    {

        private string m_sValue = "";

        public DrawingCustomPropertyInfo(ref XmlDocument xmlDoc)
        {
            xml = xmlDoc.CreateElement("CustomProperty");
        }

        public string Value
        {
            get
            {
                return m_sValue;
            }
            set
            {
                m_sValue = value;
                xml.SetAttribute("Value", m_sValue);
            }
        }
    }
}
