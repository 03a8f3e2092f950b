namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Base of the four kinds of alignments of a drawing or a site: all write an "Alignment"
    /// element, told apart by the Type the report sets.
    /// </summary>
    public class AlignmentInfo : BaseInfo
    {

        private string m_sType = "";
        private List<ProfileInfo> m_profiles = new List<ProfileInfo>();

        /// <summary>
        /// The profiles, profile views and sample line groups go under containers named after the
        /// lists; an empty list leaves none, so an alignment whose profiles were not asked for has
        /// no "Profiles" element.
        /// </summary>
        public AlignmentInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, bool bIsReference, List<ProfileInfo> profiles, List<ProfileViewInfo> profileViews, List<SampleLineGroupInfo> sampleLineGroups, string sDrawing)
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Alignment");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            IsReference = bIsReference;
            Drawing = sDrawing;

            m_profiles = profiles;
            XmlElement xeProfiles = null;
            XmlElement xeProfileViews = null;
            XmlElement xeSampleLineGroups = null;
            setXmlElements(ref xeProfiles, "Profiles", profiles);
            setXmlElements(ref xeProfileViews, "ProfileViews", profileViews);
            setXmlElements(ref xeSampleLineGroups, "SampleLineGroups", sampleLineGroups);
            removeEmptyXmlNodes();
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

        public List<ProfileInfo> Profiles
        {
            get
            {
                return m_profiles;
            }
        }
    }
}
