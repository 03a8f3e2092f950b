/*
 * Represents a point group as a "PointGroup" XML element, reusing PointInfo's label style and raw
 * description properties and adding a count, elevation, override flags, a query text and an
 * up-to-date flag. Each setter stores its value and writes it as an attribute through XmlConvert,
 * which formats numbers and booleans independently of culture. The four constructors differ only
 * in how many properties they assign. Each implicitly runs PointInfo's empty constructor, which
 * creates no element, so the element here is named PointGroup rather than Point.
 */
namespace ProjectInfo
{
    using System.Xml;

    public class PointGroupInfo : PointInfo
    {

        /// <summary>
        /// Numeric and boolean fields default to 0 and false, but no attribute is written for them
        /// until the matching setter runs.
        /// </summary>
        private int m_iCount;
        private double m_dElevation;
        private bool m_bIsUpToDate;
        private bool m_bOverrideElevation;
        private bool m_bOverridePointLabelStyle;
        private bool m_bOverridePointStyle;
        private bool m_bOverrideRawDescription;
        private string m_sQueryText = "";

        public PointGroupInfo(ref XmlDocument xmlDoc)
        {
            // Only the element is created; no attribute exists until a property is assigned.
            xml = xmlDoc.CreateElement("PointGroup");
        }

        public PointGroupInfo(ref XmlDocument xmlDoc, string sName, int iCount, string sDescription, string sStyle, string sDrawing)
        {
            xml = xmlDoc.CreateElement("PointGroup");

            Name = sName;
            Count = iCount;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
        }

        /// <summary>
        /// IsUpToDate is not among these parameters, so an element built here has no IsUpToDate
        /// attribute unless it is set later.
        /// </summary>
        public PointGroupInfo(ref XmlDocument xmlDoc, string sName, int iCount, string sDescription, string sStyle, string sLabelStyle, string sRawDescription, string sDrawing, double dElevation, bool bOverrideElevation, bool bOverridePointStyle, bool bOverridePointLabelStyle, bool bOverrideRawDescription)
        {
            xml = xmlDoc.CreateElement("PointGroup");

            Name = sName;
            Count = iCount;
            Description = sDescription;
            Style = sStyle;
            LabelStyle = sLabelStyle;
            RawDescription = sRawDescription;
            Drawing = sDrawing;
            Elevation = dElevation;
            OverrideElevation = bOverrideElevation;
            OverridePointStyle = bOverridePointStyle;
            OverridePointLabelStyle = bOverridePointLabelStyle;
            OverrideRawDescription = bOverrideRawDescription;
        }

        public PointGroupInfo(ref XmlDocument xmlDoc, string sName, bool bIsUpToDate, int iCount, string sDescription, string sStyle, string sLabelStyle, string sRawDescription, string sDrawing, double dElevation, bool bOverrideElevation, bool bOverridePointStyle, bool bOverridePointLabelStyle, bool bOverrideRawDescription)
        {
            xml = xmlDoc.CreateElement("PointGroup");

            Name = sName;
            // Assigned right after Name; because SetAttribute appends new attributes in order,
            // IsUpToDate becomes the second attribute of the element.
            IsUpToDate = bIsUpToDate;
            Count = iCount;
            Description = sDescription;
            Style = sStyle;
            LabelStyle = sLabelStyle;
            RawDescription = sRawDescription;
            Drawing = sDrawing;
            Elevation = dElevation;
            OverrideElevation = bOverrideElevation;
            OverridePointStyle = bOverridePointStyle;
            OverridePointLabelStyle = bOverridePointLabelStyle;
            OverrideRawDescription = bOverrideRawDescription;
        }

        public int Count
        {
            get
            {
                return m_iCount;
            }
            set
            {
                m_iCount = value;
                // XmlConvert.ToString writes the integer in invariant form, for example a count of
                // 42 becomes "42".
                xml.SetAttribute("Count", XmlConvert.ToString(m_iCount));
            }
        }

        public double Elevation
        {
            get
            {
                return m_dElevation;
            }
            set
            {
                m_dElevation = value;
                // Doubles are written in invariant form with a period as the decimal separator,
                // for example 12.5 becomes "12.5" whatever the current culture; infinities and NaN
                // become "INF", "-INF" and "NaN".
                xml.SetAttribute("Elevation", XmlConvert.ToString(m_dElevation));
            }
        }

        public bool OverrideElevation
        {
            get
            {
                return m_bOverrideElevation;
            }
            set
            {
                m_bOverrideElevation = value;
                // Booleans are written in lowercase, so true becomes "true" and false becomes
                // "false", the XML Schema form.
                xml.SetAttribute("OverrideElevation", XmlConvert.ToString(m_bOverrideElevation));
            }
        }

        public bool OverridePointLabelStyle
        {
            get
            {
                return m_bOverridePointLabelStyle;
            }
            set
            {
                m_bOverridePointLabelStyle = value;
                xml.SetAttribute("OverridePointLabelStyle", XmlConvert.ToString(m_bOverridePointLabelStyle));
            }
        }

        public bool OverridePointStyle
        {
            get
            {
                return m_bOverridePointStyle;
            }
            set
            {
                m_bOverridePointStyle = value;
                xml.SetAttribute("OverridePointStyle", XmlConvert.ToString(m_bOverridePointStyle));
            }
        }

        public bool OverrideRawDescription
        {
            get
            {
                return m_bOverrideRawDescription;
            }
            set
            {
                m_bOverrideRawDescription = value;
                xml.SetAttribute("OverrideRawDescription", XmlConvert.ToString(m_bOverrideRawDescription));
            }
        }

        /// <summary>
        /// No constructor sets QueryText, so its attribute appears only after a caller assigns it.
        /// </summary>
        public string QueryText
        {
            get
            {
                return m_sQueryText;
            }
            set
            {
                m_sQueryText = value;
                xml.SetAttribute("QueryText", m_sQueryText);
            }
        }

        public bool IsUpToDate
        {
            get
            {
                return m_bIsUpToDate;
            }
            set
            {
                m_bIsUpToDate = value;
                xml.SetAttribute("IsUpToDate", XmlConvert.ToString(m_bIsUpToDate));
            }
        }
    }
}
