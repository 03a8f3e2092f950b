/*
 * Represents a sample line group as a "SampleLineGroup" element from the given document; the
 * constructor assigns the common inherited properties.
 */
namespace ProjectInfo
{
    using System.Xml;

    public class SampleLineGroupInfo : BaseInfo
    {

        /// <summary>
        /// The count is kept as text and written unchanged, so no numeric formatting or validation
        /// applies; it has no attribute until set.
        /// </summary>
        private string m_sSampleLineCount = "";

        public SampleLineGroupInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, bool bIsReference, string sDrawing)
        {
            xml = xmlDoc.CreateElement("SampleLineGroup");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
            IsReference = bIsReference;
        }

        public string SampleLineCount
        {
            get
            {
                return m_sSampleLineCount;
            }
            set
            {
                m_sSampleLineCount = value;
                xml.SetAttribute("SampleLineCount", m_sSampleLineCount);
            }
        }
    }
}
