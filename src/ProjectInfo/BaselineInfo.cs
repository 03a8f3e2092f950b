/*
 * Describes one corridor baseline as a "Baseline" element. The alignment and profile names become
 * attributes as they are set. A non-empty region list is written under a single "Regions"
 * container, which later sets reuse. The constructor stores the document first so that this
 * container can be created from it.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A corridor baseline, as a "Baseline" element naming its alignment and profile, with its
    /// regions nested under a "Regions" element.
    /// </summary>
    public class BaselineInfo : BaseInfo
    {

        private string m_sAlignmentName = "";
        private string m_sProfileName = "";
        private List<BaselineRegionInfo> m_regions = new List<BaselineRegionInfo>();
        private XmlElement m_xeRegions;

        public BaselineInfo(ref XmlDocument xmlDoc)
        {
            // XmlDoc must be set here because setXmlElements creates the Regions container from
            // it; BaselineRegionInfo never sets it, since it has no lists.
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Baseline");
        }

        public string AlignmentName
        {
            get
            {
                return m_sAlignmentName;
            }
            set
            {
                m_sAlignmentName = value;
                xml.SetAttribute("AlignmentName", m_sAlignmentName);
            }
        }

        public string ProfileName
        {
            get
            {
                return m_sProfileName;
            }
            set
            {
                m_sProfileName = value;
                xml.SetAttribute("ProfileName", m_sProfileName);
            }
        }

        public List<BaselineRegionInfo> Regions
        {
            get
            {
                return m_regions;
            }
            set
            {
                m_regions = value;
                // An empty list is still stored, but it returns before any container is made, so
                // the element gets no "Regions" child; a later non-empty set reuses m_xeRegions
                // and replaces its children.
                if (m_regions.Count <= 0) return;
                setXmlElements(ref m_xeRegions, "Regions", m_regions);
            }
        }
    }
}
