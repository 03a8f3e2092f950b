/*
 * Represents a pipe as a "Pipe" XML element created from a caller's XmlDocument. Each string
 * property is kept in a field and copied into an attribute of that element whenever it is set.
 * Attributes therefore appear only for properties that have been assigned, and their order in the
 * element follows the order of assignment. The full constructor fills name, description, style,
 * drawing and both references; network, structures and rule set are left for callers to set
 * afterwards.
 */
namespace ProjectInfo
{
    using System.Xml;

    public class PipeInfo : BaseInfo
    {

        /// <summary>
        /// Each backing field starts as an empty string, so a getter returns "" rather than null
        /// before its setter runs, even though no attribute exists yet.
        /// </summary>
        private string m_sRefAlignment = "";
        private string m_sRefSurface = "";
        private string m_sNetwork = "";
        /// <summary>
        /// Start and end structures each have separate identifier and name fields written to
        /// separate attributes; setting one of a pair does not touch the other.
        /// </summary>
        private string m_sStartStructureId = "";
        private string m_sStartStructure = "";
        private string m_sEndStructureId = "";
        private string m_sEndStructure = "";
        private string m_sRuleSet = "";

        public PipeInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sRefAlignment, string sRefSurface, string sDrawing)
        {
            this.XmlDoc = xmlDoc;
            // The element is created before any property is assigned because the setters here call
            // SetAttribute on xml, so it must already exist.
            xml = xmlDoc.CreateElement("Pipe");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
            this.ReferenceAlignment = sRefAlignment;
            this.ReferenceSurface = sRefSurface;
        }

        /// <summary>
        /// Creates an empty Pipe element; attributes are added only as callers assign properties.
        /// </summary>
        public PipeInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Pipe");
        }

        public string ReferenceAlignment
        {
            get
            {
                return this.m_sRefAlignment;
            }
            set
            {
                this.m_sRefAlignment = value;
                // SetAttribute replaces an existing attribute's value, so setting
                // ReferenceAlignment twice leaves one attribute holding the latest value.
                xml.SetAttribute("ReferenceAlignment", this.m_sRefAlignment);
            }
        }

        public string ReferenceSurface
        {
            get
            {
                return this.m_sRefSurface;
            }
            set
            {
                this.m_sRefSurface = value;
                xml.SetAttribute("ReferenceSurface", this.m_sRefSurface);
            }
        }

        public string Network
        {
            get
            {
                return this.m_sNetwork;
            }
            set
            {
                this.m_sNetwork = value;
                xml.SetAttribute("Network", this.m_sNetwork);
            }
        }

        public string StartStructureId
        {
            get
            {
                return this.m_sStartStructureId;
            }
            set
            {
                this.m_sStartStructureId = value;
                xml.SetAttribute("StartStructureId", this.m_sStartStructureId);
            }
        }

        public string StartStructure
        {
            get
            {
                return this.m_sStartStructure;
            }
            set
            {
                this.m_sStartStructure = value;
                xml.SetAttribute("StartStructure", this.m_sStartStructure);
            }
        }

        public string EndStructureId
        {
            get
            {
                return this.m_sEndStructureId;
            }
            set
            {
                this.m_sEndStructureId = value;
                xml.SetAttribute("EndStructureId", this.m_sEndStructureId);
            }
        }

        public string EndStructure
        {
            get
            {
                return this.m_sEndStructure;
            }
            set
            {
                this.m_sEndStructure = value;
                xml.SetAttribute("EndStructure", this.m_sEndStructure);
            }
        }

        public string RuleSet
        {
            get
            {
                return this.m_sRuleSet;
            }
            set
            {
                this.m_sRuleSet = value;
                xml.SetAttribute("RuleSet", this.m_sRuleSet);
            }
        }
    }
}
