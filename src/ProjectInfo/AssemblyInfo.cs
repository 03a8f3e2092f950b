namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// An assembly of a drawing, as an "Assembly" element with its subassemblies nested under a
    /// "Subassemblies" element.
    /// </summary>
    public class AssemblyInfo : BaseInfo
    {

        private List<SubassemblyInfo> m_subassemblies = new List<SubassemblyInfo>();
        private XmlElement m_xeSubassemblies;

        public AssemblyInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sCodeSetStyleName, string sDisplayName, string sStyle, string sDrawing)
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Assembly");

            Name = sName;
            Description = sDescription;
            xml.SetAttribute("CodeSetStyleName", sCodeSetStyleName);
            xml.SetAttribute("DisplayName", sDisplayName);
            Style = sStyle;
            Drawing = sDrawing;
        }

        public List<SubassemblyInfo> Subassemblies
        {
            get
            {
                return m_subassemblies;
            }
            set
            {
                m_subassemblies = value;
                if (m_subassemblies.Count <= 0) return;
                setXmlElements(ref m_xeSubassemblies, "Subassemblies", m_subassemblies);
            }
        }
    }
}
