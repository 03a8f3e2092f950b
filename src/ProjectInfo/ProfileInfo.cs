/*
 * Represents a profile as a "Profile" element. The constructor assigns the common inherited
 * properties, and Type is written as an attribute only when a caller sets it.
 */
namespace ProjectInfo
{
    using System.Xml;

    public class ProfileInfo : BaseInfo
    {

        /// <summary>
        /// Type starts empty and has no attribute until set.
        /// </summary>
        private string m_sType = "";

        public ProfileInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, bool bIsReference, string sDrawing)
        {
            xml = xmlDoc.CreateElement("Profile");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
            IsReference = bIsReference;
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
    }
}
