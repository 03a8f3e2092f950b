/*
 * Models a drawing's site as a "Site" element. The constructor assigns the name, description,
 * style and drawing, and writes the parcel and feature-line lists once. The four alignment lists
 * are written only when their properties are assigned. Parcels and feature lines have no property
 * and no stored list in this class.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A site of a drawing, as a "Site" element with its parcels, feature lines and alignments
    /// under containers named after the lists; removeEmptyXmlNodes drops the empty ones.
    /// </summary>
    public class SiteInfo : BaseInfo
    {

        /// <summary>
        /// The alignment lists start empty, so their getters never return null even if a setter is
        /// never called.
        /// </summary>
        private List<CenterlineAlignmentInfo> m_clAlignments = new List<CenterlineAlignmentInfo>();
        private List<OffsetAlignmentInfo> m_offsetAlignments = new List<OffsetAlignmentInfo>();
        private List<CurbReturnAlignmentInfo> m_curbReturnAlignments = new List<CurbReturnAlignmentInfo>();
        private List<MiscellaneousAlignmentInfo> m_miscAlignments = new List<MiscellaneousAlignmentInfo>();
        /// <summary>
        /// These container fields are kept per alignment list and passed by ref, so repeated setter
        /// calls hand setXmlElements the same field.
        /// </summary>
        private XmlElement m_xeClAlignments;
        private XmlElement m_xeOffsetAlignments;
        private XmlElement m_xeCurbReturnAlignments;
        private XmlElement m_xeMiscAlignments;

        public SiteInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, List<ParcelInfo> parcels, List<FeatureLineInfo> featureLines, string sDrawing)
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Site");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;

            // These local containers start as null and serve only these two one-time calls. No
            // field keeps them, so parcels and feature lines cannot be written again later through
            // this class.
            XmlElement xeParcels = null;
            XmlElement xeFeatureLines = null;
            setXmlElements(ref xeParcels, "Parcels", parcels);
            setXmlElements(ref xeFeatureLines, "FeatureLines", featureLines);
        }

        public List<CenterlineAlignmentInfo> CenterlineAlignments
        {
            get
            {
                return m_clAlignments;
            }
            set
            {
                m_clAlignments = value;
                // Only assigning the list calls setXmlElements; adding to the list returned by the
                // getter does not.
                setXmlElements(ref m_xeClAlignments, "CenterlineAlignments", m_clAlignments);
            }
        }

        public List<OffsetAlignmentInfo> OffsetAlignments
        {
            get
            {
                return m_offsetAlignments;
            }
            set
            {
                m_offsetAlignments = value;
                setXmlElements(ref m_xeOffsetAlignments, "OffsetAlignments", m_offsetAlignments);
            }
        }

        public List<CurbReturnAlignmentInfo> CurbReturnAlignments
        {
            get
            {
                return m_curbReturnAlignments;
            }
            set
            {
                m_curbReturnAlignments = value;
                setXmlElements(ref m_xeCurbReturnAlignments, "CurbReturnAlignments", m_curbReturnAlignments);
            }
        }

        public List<MiscellaneousAlignmentInfo> MiscellaneousAlignments
        {
            get
            {
                return m_miscAlignments;
            }
            set
            {
                m_miscAlignments = value;
                setXmlElements(ref m_xeMiscAlignments, "MiscellaneousAlignments", m_miscAlignments);
            }
        }
    }
}
