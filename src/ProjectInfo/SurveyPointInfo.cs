namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A point of a survey database, written as a "SurveyPoint" element with the Number, Name and
    /// Description of PointInfo, its ids and its project.
    /// </summary>
    public class SurveyPointInfo : PointInfo
    {

        private string m_sProject = "";

        public SurveyPointInfo(ref XmlDocument xmlDoc, uint iNumber, string sDescription, string sName, int iId, int iNetworkId)
        {
            xml = xmlDoc.CreateElement("SurveyPoint");

            Number = iNumber;
            Description = sDescription;
            Name = sName;
            xml.SetAttribute("Id", XmlConvert.ToString(iId));
            xml.SetAttribute("NetworkId", XmlConvert.ToString(iNetworkId));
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
