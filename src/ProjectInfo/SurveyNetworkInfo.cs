namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A survey network, of a survey database or drawn in a drawing, as a "SurveyNetwork" element.
    /// </summary>
    public class SurveyNetworkInfo : BaseInfo
    {

        private string m_sProject = "";

        /// <summary>
        /// A network in a drawing: the report sets its name, style and layer.
        /// </summary>
        public SurveyNetworkInfo(ref XmlDocument xmlDoc)
        {
            xml = xmlDoc.CreateElement("SurveyNetwork");
        }

        public SurveyNetworkInfo(ref XmlDocument xmlDoc, int iId, string sName, string sDescription)
        {
            xml = xmlDoc.CreateElement("SurveyNetwork");

            xml.SetAttribute("Id", XmlConvert.ToString(iId));
            Name = sName;
            Description = sDescription;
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
