namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A subassembly, as a "Subassembly" element; its points, links and shapes are each written
    /// as the comma-joined codes the report gives, one element per item.
    /// </summary>
    public class SubassemblyInfo : BaseInfo
    {

        private string m_sAssembly = "";
        private string m_sCodeSetStyleName = "";
        private List<string> m_points = new List<string>();
        private List<string> m_links = new List<string>();
        private List<string> m_shapes = new List<string>();
        private XmlElement m_xePoints;
        private XmlElement m_xeLinks;
        private XmlElement m_xeShapes;

        public SubassemblyInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sDrawing)
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Subassembly");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
        }

        /// <summary>
        /// The name of the assembly the subassembly belongs to; the report hands the subassembly to
        /// every assembly of that name.
        /// </summary>
        public string Assembly
        {
            get
            {
                return m_sAssembly;
            }
            set
            {
                m_sAssembly = value;
                xml.SetAttribute("Assembly", m_sAssembly);
            }
        }

        public string CodeSetStyleName
        {
            get
            {
                return m_sCodeSetStyleName;
            }
            set
            {
                m_sCodeSetStyleName = value;
                xml.SetAttribute("CodeSetStyleName", m_sCodeSetStyleName);
            }
        }

        public List<string> Points
        {
            get
            {
                return m_points;
            }
            set
            {
                m_points = value;
                if (m_points.Count <= 0) return;
                setXmlElements(ref m_xePoints, "Points", "Point", "Codes", m_points);
            }
        }

        public List<string> Links
        {
            get
            {
                return m_links;
            }
            set
            {
                m_links = value;
                if (m_links.Count <= 0) return;
                setXmlElements(ref m_xeLinks, "Links", "Link", "Codes", m_links);
            }
        }

        public List<string> Shapes
        {
            get
            {
                return m_shapes;
            }
            set
            {
                m_shapes = value;
                if (m_shapes.Count <= 0) return;
                setXmlElements(ref m_xeShapes, "Shapes", "Shape", "Codes", m_shapes);
            }
        }
    }
}
