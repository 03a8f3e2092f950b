namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A corridor of a drawing, as a "Corridor" element with its baselines nested under a
    /// "Baselines" element.
    /// </summary>
    public class CorridorInfo : BaseInfo
    {

        private List<BaselineInfo> m_baselines = new List<BaselineInfo>();
        private XmlElement m_xeBaselines;

        public CorridorInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sDrawing)
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Corridor");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
        }

        public List<BaselineInfo> Baselines
        {
            get
            {
                return m_baselines;
            }
            set
            {
                m_baselines = value;
                // As in PipeNetworkInfo, an empty list writes no container.
                if (m_baselines.Count <= 0) return;
                setXmlElements(ref m_xeBaselines, "Baselines", m_baselines);
            }
        }
    }
}
