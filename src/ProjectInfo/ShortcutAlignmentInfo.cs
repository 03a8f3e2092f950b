/*
 * Represents an alignment shortcut as an "Alignment" element that can hold a Profiles child
 * listing its profile shortcuts.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    public class ShortcutAlignmentInfo : ShortcutInfo
    {

        private List<ShortcutProfileInfo> m_profiles = new List<ShortcutProfileInfo>();
        private XmlElement m_xeProfiles;

        public ShortcutAlignmentInfo()
        {
        }

        public ShortcutAlignmentInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Alignment");
        }

        public List<ShortcutProfileInfo> Profiles
        {
            set
            {
                this.m_profiles = value;
                // An empty list is stored but leaves the XML untouched, so a Profiles element from
                // an earlier non-empty assignment keeps its old children and Count.
                if (m_profiles.Count <= 0) return;
                // Profiles is created from XmlDoc on the first non-empty assignment, so XmlDoc
                // must already be set, as the ref constructor does.
                if (m_xeProfiles is null)
                {
                    m_xeProfiles = XmlDoc.CreateElement("Profiles");
                    xml.AppendChild(m_xeProfiles);
                }
                var xe = m_xeProfiles;
                xe.SetAttribute("Count", m_profiles.Count.ToString());
                clearXmlElements(ref xe);
                foreach (ShortcutProfileInfo si in m_profiles)
                {
                    xe.AppendChild(si.xml);
                }
            }
            get
            {
                return this.m_profiles;
            }
        }
    }
}
