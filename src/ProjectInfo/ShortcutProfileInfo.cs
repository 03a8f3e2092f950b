namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A profile shortcut, as a "Profile" element; the report nests it under the shortcut
    /// alignment of the same project whose Handle is its ParentHandle.
    /// </summary>
    public class ShortcutProfileInfo : ShortcutInfo
    {

        private string m_sParentHandle = "";

        public ShortcutProfileInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Profile");
        }

        /// <summary>
        /// Also reads the Object element's parentHandle attribute, the handle of the profile's
        /// alignment.
        /// </summary>
        public override void setXmlData(ref XmlDocument xmlDoc, ref XmlNode node, string sProjectFolder)
        {
            base.setXmlData(ref xmlDoc, ref node, sProjectFolder);
            ParentHandle = attributeValue(node, "parentHandle");
        }

        public string ParentHandle
        {
            get
            {
                return m_sParentHandle;
            }
            set
            {
                m_sParentHandle = value;
                xml.SetAttribute("ParentHandle", m_sParentHandle);
            }
        }
    }
}
