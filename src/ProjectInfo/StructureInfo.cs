namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A structure of a pipe network, as a "Structure" element with the reference attributes of
    /// PipeInfo.
    /// </summary>
    public class StructureInfo : BaseInfo
    {

        private string m_sNetwork = "";
        private string m_sRuleSet = "";
        private string m_sId = "";

        public StructureInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sRefAlignment, string sRefSurface, string sDrawing)
        {
            xml = xmlDoc.CreateElement("Structure");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
            xml.SetAttribute("ReferenceAlignment", sRefAlignment);
            xml.SetAttribute("ReferenceSurface", sRefSurface);
        }

        public string Network
        {
            get
            {
                return m_sNetwork;
            }
            set
            {
                m_sNetwork = value;
                xml.SetAttribute("Network", m_sNetwork);
            }
        }

        public string RuleSet
        {
            get
            {
                return m_sRuleSet;
            }
            set
            {
                m_sRuleSet = value;
                xml.SetAttribute("RuleSet", m_sRuleSet);
            }
        }

        /// <summary>
        /// The structure's object id as text; the report names a pipe's start and end structures
        /// by matching it against the pipe's StartStructureId and EndStructureId.
        /// </summary>
        public string Id
        {
            get
            {
                return m_sId;
            }
            set
            {
                m_sId = value;
                xml.SetAttribute("Id", m_sId);
            }
        }
    }
}
