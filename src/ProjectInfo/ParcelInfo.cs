/*
 * Describes a site's parcel as a "Parcel" element whose attributes come from the constructor's
 * arguments and from Number.
 */
namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A parcel of a site, as a "Parcel" element.
    /// </summary>
    public class ParcelInfo : BaseInfo
    {

        /// <summary>
        /// Defaults to 0, and no Number attribute exists until the setter runs.
        /// </summary>
        private uint m_iNumber;

        public ParcelInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, string sDrawing)
        {
            xml = xmlDoc.CreateElement("Parcel");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
        }

        public uint Number
        {
            get
            {
                return m_iNumber;
            }
            set
            {
                m_iNumber = value;
                // XmlConvert writes the number without culture formatting, so 42 becomes "42".
                xml.SetAttribute("Number", XmlConvert.ToString(m_iNumber));
            }
        }
    }
}
