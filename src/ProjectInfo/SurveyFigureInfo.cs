namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A survey figure, of a survey database or drawn in a drawing, as a "SurveyFigure" element.
    /// </summary>
    public class SurveyFigureInfo : BaseInfo
    {

        private string m_sProject = "";

        /// <summary>
        /// A figure in a drawing: the report sets its name, style, layer and drawing.
        /// </summary>
        public SurveyFigureInfo(ref XmlDocument xmlDoc)
        {
            xml = xmlDoc.CreateElement("SurveyFigure");
        }

        /// <summary>
        /// A figure of a survey database, which has no drawing.
        /// </summary>
        public SurveyFigureInfo(ref XmlDocument xmlDoc, int iId, string sName, string sStyle, string sDescription, int iNetworkId, bool bIsBreakline, bool bIsClosed, bool bIsLotLine, string sLayer, string sSite, int iPointCount)
        {
            xml = xmlDoc.CreateElement("SurveyFigure");

            xml.SetAttribute("Id", XmlConvert.ToString(iId));
            Name = sName;
            Style = sStyle;
            Description = sDescription;
            xml.SetAttribute("NetworkId", XmlConvert.ToString(iNetworkId));
            xml.SetAttribute("IsBreakline", XmlConvert.ToString(bIsBreakline));
            xml.SetAttribute("IsClosed", XmlConvert.ToString(bIsClosed));
            xml.SetAttribute("IsLotLine", XmlConvert.ToString(bIsLotLine));
            Layer = sLayer;
            xml.SetAttribute("Site", sSite);
            xml.SetAttribute("PointCount", XmlConvert.ToString(iPointCount));
        }

        public string Project
        {
            get
            {
                return m_sProject;
            }
            set
            {
                m_sProject = value;
                xml.SetAttribute("Project", m_sProject);
            }
        }
    }
}
