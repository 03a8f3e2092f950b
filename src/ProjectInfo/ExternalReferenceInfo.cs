namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A drawing attached to a drawing as an external reference, as an "ExternalReference"
    /// element.
    /// </summary>
    public class ExternalReferenceInfo : BaseInfo
    {

        private string m_sStatus = "";
        private string m_sFile = "";

        public ExternalReferenceInfo(ref XmlDocument xmlDoc)
        {
            xml = xmlDoc.CreateElement("ExternalReference");
        }

        public string Status
        {
            get
            {
                return m_sStatus;
            }
            set
            {
                m_sStatus = value;
                xml.SetAttribute("Status", m_sStatus);
            }
        }

        /// <summary>
        /// Set only for a resolved reference, the one whose file was found.
        /// </summary>
        public string File
        {
            get
            {
                return m_sFile;
            }
            set
            {
                m_sFile = value;
                xml.SetAttribute("File", m_sFile);
            }
        }
    }
}
