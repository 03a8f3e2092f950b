/*
 * Represents a point as a "Point" XML element, storing number, raw description, label style and
 * survey flag in fields and copying each into an attribute whenever it is set. It also serves as
 * the base of PointGroupInfo, whose constructors create their own element and then use these
 * setters.
 */
namespace ProjectInfo
{
    using System.Xml;

    public class PointInfo : BaseInfo
    {
        private uint m_iNumber;
        private bool m_bIsSurveyPoint;
        private string m_sRawDescription = "";
        private string m_sLabelStyle = "";

        /// <summary>
        /// Creates no element; the setters below write to xml, so a subclass must create it before
        /// assigning any property, as PointGroupInfo does.
        /// </summary>
        public PointInfo()
        {
        }

        public PointInfo(ref XmlDocument xmlDoc)
        {
            xml = xmlDoc.CreateElement("Point");
        }

        /// <summary>
        /// Parameter order differs from the longer overload: description comes before raw
        /// description here and after it there, so positional arguments are easy to swap between
        /// the two.
        /// </summary>
        public PointInfo(ref XmlDocument xmlDoc, uint iNumber, string sDescription, string sRawDescription, string sDrawing, string sName)
        {
            xml = xmlDoc.CreateElement("Point");

            Number = iNumber;
            Description = sDescription;
            RawDescription = sRawDescription;
            Drawing = sDrawing;
            Name = sName;
        }

        /// <summary>
        /// Assignment order fixes the attribute order in the element, so Number and RawDescription
        /// are written after the style and drawing attributes here.
        /// </summary>
        public PointInfo(ref XmlDocument xmlDoc, uint iNumber, string sName, string sRawDescription, string sDescription, string sStyle, string sLabelStyle, string sLayer, string sDrawing)
        {
            xml = xmlDoc.CreateElement("Point");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            LabelStyle = sLabelStyle;
            Drawing = sDrawing;
            Number = iNumber;
            RawDescription = sRawDescription;
            Layer = sLayer;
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
                // Number is unsigned and is written with XmlConvert as a plain integer, for
                // example 1001 becomes "1001".
                xml.SetAttribute("Number", XmlConvert.ToString(m_iNumber));
            }
        }

        public string RawDescription
        {
            get
            {
                return m_sRawDescription;
            }
            set
            {
                m_sRawDescription = value;
                xml.SetAttribute("RawDescription", m_sRawDescription);
            }
        }

        public string LabelStyle
        {
            get
            {
                return m_sLabelStyle;
            }
            set
            {
                m_sLabelStyle = value;
                xml.SetAttribute("LabelStyle", m_sLabelStyle);
            }
        }

        /// <summary>
        /// No constructor sets IsSurveyPoint, so its attribute is absent until assigned.
        /// </summary>
        public bool IsSurveyPoint
        {
            get
            {
                return m_bIsSurveyPoint;
            }
            set
            {
                m_bIsSurveyPoint = value;
                xml.SetAttribute("IsSurveyPoint", XmlConvert.ToString(m_bIsSurveyPoint));
            }
        }
    }
}
