/*
 * Models one survey project as a "SurveyDatabase" element. The constructor assigns the name and
 * path. The GUID, units and zone become attributes only when their setters run, and each setter
 * stores the value and writes it straight to xml. The point, figure and network lists reach the
 * XML only when assigned, each through setXmlElements with its own container field.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// One survey project of a survey database: its path and settings as attributes of a
    /// "SurveyDatabase" element, its points, figures and networks under containers named after the
    /// lists.
    /// </summary>
    public class SurveyDatabase : BaseInfo
    {

        private string m_sPath = "";
        private string m_sProjectGUID = "";
        /// <summary>
        /// Both units default to 0, and no AngleUnit or DistUnit attribute exists until the
        /// matching setter runs.
        /// </summary>
        private int m_iAngleUnit;
        private int m_iDistUnit;
        private string m_sZone = "";
        private List<SurveyPointInfo> m_points = new List<SurveyPointInfo>();
        private List<SurveyFigureInfo> m_figures = new List<SurveyFigureInfo>();
        private List<SurveyNetworkInfo> m_networks = new List<SurveyNetworkInfo>();
        /// <summary>
        /// There is one container field per list, passed by ref so that later assignments of the
        /// same list hand setXmlElements the same field.
        /// </summary>
        private XmlElement m_xePoints;
        private XmlElement m_xeFigures;
        private XmlElement m_xeNetworks;

        /// <summary>
        /// Sets XmlDoc and creates xml before Name and Path, since the Path setter writes its
        /// attribute into xml.
        /// </summary>
        public SurveyDatabase(ref XmlDocument xmlDoc, string sName, string sPath)
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("SurveyDatabase");

            Name = sName;
            Path = sPath;
        }

        /// <summary>
        /// The project's folder; the report finds a project it has already read by this path.
        /// </summary>
        public string Path
        {
            get
            {
                return m_sPath;
            }
            set
            {
                // The value is stored as given, so an empty string still writes an empty Path
                // attribute rather than leaving it out.
                m_sPath = value;
                xml.SetAttribute("Path", m_sPath);
            }
        }

        public string ProjectGUID
        {
            get
            {
                return m_sProjectGUID;
            }
            set
            {
                m_sProjectGUID = value;
                xml.SetAttribute("ProjectGUID", m_sProjectGUID);
            }
        }

        /// <summary>
        /// The project's angle unit as the number of its unit type.
        /// </summary>
        public int AngleUnit
        {
            get
            {
                return m_iAngleUnit;
            }
            set
            {
                m_iAngleUnit = value;
                // XmlConvert.ToString writes the int without culture formatting, so 3 becomes "3"
                // and -1 becomes "-1".
                xml.SetAttribute("AngleUnit", XmlConvert.ToString(m_iAngleUnit));
            }
        }

        public int DistUnit
        {
            get
            {
                return m_iDistUnit;
            }
            set
            {
                m_iDistUnit = value;
                xml.SetAttribute("DistUnit", XmlConvert.ToString(m_iDistUnit));
            }
        }

        public string Zone
        {
            get
            {
                return m_sZone;
            }
            set
            {
                m_sZone = value;
                xml.SetAttribute("Zone", m_sZone);
            }
        }

        public List<SurveyPointInfo> Points
        {
            get
            {
                return m_points;
            }
            set
            {
                m_points = value;
                // setXmlElements runs only here, so points added to the list returned by the
                // getter are not passed to it until the list is assigned again.
                setXmlElements(ref m_xePoints, "Points", m_points);
            }
        }

        public List<SurveyFigureInfo> Figures
        {
            get
            {
                return m_figures;
            }
            set
            {
                m_figures = value;
                setXmlElements(ref m_xeFigures, "Figures", m_figures);
            }
        }

        public List<SurveyNetworkInfo> Networks
        {
            get
            {
                return m_networks;
            }
            set
            {
                m_networks = value;
                setXmlElements(ref m_xeNetworks, "Networks", m_networks);
            }
        }
    }
}
