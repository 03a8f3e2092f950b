/*
 * Builds a project summary XML document and writes it to a file. The constructor creates a fixed
 * skeleton: a root element holding Metadata, with Client and Owner children, plus containers for
 * drawings, shortcut projects and survey databases. Client, owner and date properties write
 * attributes onto those elements. Each list property replaces a container's children with its
 * items' xml, and File opens the output writer. writeXmlFile then re-appends the non-empty
 * containers and serializes the document, so File must be set and the lists assigned before it is
 * called.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;

    public class ProjectSummary
    {

        /// <summary>
        /// Created by the File setter and closed by writeXmlFile, so one writer serves a single
        /// write.
        /// </summary>
        private XmlTextWriter m_xmlWriter;
    private XmlElement m_xeRoot;
    private XmlElement m_xeOwner;
    private XmlElement m_xeClient;
    private XmlElement m_xeMetadata;
    private XmlElement m_xeSvDBs;
    private XmlElement m_xeDrawings;
    private XmlElement m_xeShortcutProjects;

        private XmlDocument m_xmlDoc = new XmlDocument();
    private string m_sXmlFile = "";
    /// <summary>
    /// The lists hold the items last passed to the list setters; changing a list through its getter
    /// does not update the XML or its Count attribute.
    /// </summary>
    private List<Drawing> m_drawings = new List<Drawing>();
    private List<SurveyDatabase> m_SvDBs = new List<SurveyDatabase>();
    private List<ShortcutProjectInfo> m_shortcutProjects = new List<ShortcutProjectInfo>();
    private string m_sClientContact = "";
    private string m_sClientCompany = "";
    private string m_sClientAddress1 = "";
    private string m_sClientAddress2 = "";
    private string m_sClientCity = "";
    private string m_sClientState = "";
    private string m_sClientZip = "";
    private string m_sOwnerPreparer = "";
    private string m_sOwnerCompany = "";
    private string m_sOwnerAddress1 = "";
    private string m_sOwnerAddress2 = "";
    private string m_sOwnerCity = "";
    private string m_sOwnerState = "";
    private string m_sOwnerZip = "";
    private string m_sDateTime = "";

        public ProjectSummary()
        {
            m_xmlDoc = new XmlDocument();
            // The declaration names version 1.0 and UTF-8 with no standalone value; it is appended
            // before the root so it comes first in the output.
            XmlDeclaration xmlDeclaration = m_xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

            m_xmlDoc.AppendChild(xmlDeclaration);

            m_xeRoot = m_xmlDoc.CreateElement("ProjectSummary");
            m_xmlDoc.AppendChild(m_xeRoot);

            m_xeMetadata = m_xmlDoc.CreateElement("Metadata");
            m_xeRoot.AppendChild(m_xeMetadata);

            m_xeClient = m_xmlDoc.CreateElement("Client");
            m_xeMetadata.AppendChild(m_xeClient);

            m_xeOwner = m_xmlDoc.CreateElement("Owner");
            m_xeMetadata.AppendChild(m_xeOwner);

            // Containers are created here even when empty; removeEmptyXmlNodes and writeXmlFile
            // later decide which of them stay in the output.
            m_xeDrawings = m_xmlDoc.CreateElement("Drawings");
            m_xeRoot.AppendChild(m_xeDrawings);

            m_xeShortcutProjects = m_xmlDoc.CreateElement("ShortcutProjects");
            m_xeRoot.AppendChild(m_xeShortcutProjects);

            m_xeSvDBs = m_xmlDoc.CreateElement("SurveyDatabases");
            m_xeRoot.AppendChild(m_xeSvDBs);
        }

        /// <summary>
        /// Detaches each container whose list is empty. RemoveChild throws when the element is no
        /// longer a child of the root, and the catch ignores that, so calling this twice, or after
        /// a container was already removed, has no further effect.
        /// </summary>
        public void removeEmptyXmlNodes()
        {
            try
            {
                if (m_drawings.Count == 0)
                {
                    try
                    {
                        m_xeRoot.RemoveChild(m_xeDrawings);
                    }
                    catch
                    {
                    }
                }
                if (m_SvDBs.Count == 0)
                {
                    try
                    {
                        m_xeRoot.RemoveChild(m_xeSvDBs);
                    }
                    catch
                    {
                    }
                }
                if (m_shortcutProjects.Count == 0)
                {
                    try
                    {
                        m_xeRoot.RemoveChild(m_xeShortcutProjects);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        public void writeXmlFile()
        {
            try
            {
                // Without a file name no writer exists, so nothing is written and the containers
                // are not touched.
                if (File == null || File == "") return;

                // AppendChild moves an element that is already a child to the end, so the
                // non-empty containers end up after Metadata in the order Drawings,
                // SurveyDatabases, ShortcutProjects. A container removed earlier by
                // removeEmptyXmlNodes is added back if its list has since become non-empty; empty
                // containers that were never removed stay where they are.
                if (m_drawings.Count > 0) m_xeRoot.AppendChild(m_xeDrawings);
                if (m_SvDBs.Count > 0) m_xeRoot.AppendChild(m_xeSvDBs);
                if (m_shortcutProjects.Count > 0) m_xeRoot.AppendChild(m_xeShortcutProjects);

                // The writer was opened by the File setter with indented formatting and UTF-8. It
                // is closed afterwards, so a later call fails inside the try and writes nothing
                // unless File is assigned again. Any exception is caught and ignored, so a failed
                // write is not reported to the caller.
                m_xmlDoc.WriteTo(m_xmlWriter);
                m_xmlWriter.Flush();
                m_xmlWriter.Close();
            }
            catch
            {
            }
        }

        public string ClientContact
        {
            get
            {
                return m_sClientContact;
            }
            set
            {
                m_sClientContact = value;
                // Client properties write onto the Client element inside Metadata; for example,
                // setting ClientCity adds or replaces a ClientCity attribute on Client.
                m_xeClient.SetAttribute("ClientContact", m_sClientContact);
            }
        }

        public string ClientCompany
        {
            get
            {
                return m_sClientCompany;
            }
            set
            {
                m_sClientCompany = value;
                m_xeClient.SetAttribute("ClientCompany", m_sClientCompany);
            }
        }

        public string ClientAddress1
        {
            get
            {
                return m_sClientAddress1;
            }
            set
            {
                m_sClientAddress1 = value;
                m_xeClient.SetAttribute("ClientAddress1", m_sClientAddress1);
            }
        }

        public string ClientAddress2
        {
            get
            {
                return m_sClientAddress2;
            }
            set
            {
                m_sClientAddress2 = value;
                m_xeClient.SetAttribute("ClientAddress2", m_sClientAddress2);
            }
        }

        public string ClientCity
        {
            get
            {
                return m_sClientCity;
            }
            set
            {
                m_sClientCity = value;
                m_xeClient.SetAttribute("ClientCity", m_sClientCity);
            }
        }

        public string ClientState
        {
            get
            {
                return m_sClientState;
            }
            set
            {
                m_sClientState = value;
                m_xeClient.SetAttribute("ClientState", m_sClientState);
            }
        }

        public string ClientZip
        {
            get
            {
                return m_sClientZip;
            }
            set
            {
                m_sClientZip = value;
                m_xeClient.SetAttribute("ClientZip", m_sClientZip);
            }
        }

        public string OwnerPreparer
        {
            get
            {
                return m_sOwnerPreparer;
            }
            set
            {
                m_sOwnerPreparer = value;
                // Owner properties write onto the separate Owner element, with attribute names
                // prefixed Owner just as the client ones are prefixed Client.
                m_xeOwner.SetAttribute("OwnerPreparer", m_sOwnerPreparer);
            }
        }

        public string OwnerCompany
        {
            get
            {
                return m_sOwnerCompany;
            }
            set
            {
                m_sOwnerCompany = value;
                m_xeOwner.SetAttribute("OwnerCompany", m_sOwnerCompany);
            }
        }

        public string OwnerAddress1
        {
            get
            {
                return m_sOwnerAddress1;
            }
            set
            {
                m_sOwnerAddress1 = value;
                m_xeOwner.SetAttribute("OwnerAddress1", m_sOwnerAddress1);
            }
        }

        public string OwnerAddress2
        {
            get
            {
                return m_sOwnerAddress2;
            }
            set
            {
                m_sOwnerAddress2 = value;
                m_xeOwner.SetAttribute("OwnerAddress2", m_sOwnerAddress2);
            }
        }

        public string OwnerCity
        {
            get
            {
                return m_sOwnerCity;
            }
            set
            {
                m_sOwnerCity = value;
                m_xeOwner.SetAttribute("OwnerCity", m_sOwnerCity);
            }
        }

        public string OwnerState
        {
            get
            {
                return m_sOwnerState;
            }
            set
            {
                m_sOwnerState = value;
                m_xeOwner.SetAttribute("OwnerState", m_sOwnerState);
            }
        }

        public string OwnerZip
        {
            get
            {
                return m_sOwnerZip;
            }
            set
            {
                m_sOwnerZip = value;
                m_xeOwner.SetAttribute("OwnerZip", m_sOwnerZip);
            }
        }

        public string DateTime
        {
            get
            {
                return m_sDateTime;
            }
            set
            {
                m_sDateTime = value;
                // The date is stored as the given text on the Metadata element itself and is not
                // parsed or formatted here.
                m_xeMetadata.SetAttribute("DateTime", m_sDateTime);
            }
        }

        public string File
        {
            get
            {
                return m_sXmlFile;
            }
            set
            {
                m_sXmlFile = value;

                // The writer is created as soon as the name is set, which creates or overwrites
                // the file at once, before writeXmlFile is called.
                m_xmlWriter = new XmlTextWriter(m_sXmlFile, Encoding.UTF8);
                m_xmlWriter.Formatting = System.Xml.Formatting.Indented;
            }
        }

        public XmlDocument xmlDoc
        {
            get
            {
                return m_xmlDoc;
            }
            set
            {
                // Replacing the document does not move the skeleton elements, which stay in the
                // document the constructor built, while writeXmlFile serializes whichever document
                // this field holds.
                m_xmlDoc = value;
            }
        }

        public List<Drawing> Drawings
        {
            get
            {
                return m_drawings;
            }
            set
            {
                m_drawings = value;
                var xe = m_xeDrawings;
                // Count reflects the list at assignment time and uses int.ToString, for example
                // three drawings give Count="3".
                xe.SetAttribute("Count", m_drawings.Count.ToString());
                // Existing children are removed one at a time by repeatedly taking FirstChild, so
                // reassigning the list replaces earlier content rather than adding to it.
                XmlNode xn = xe.FirstChild;
                while (xn != null)
                {
                    xe.RemoveChild(xn);
                    xn = xe.FirstChild;
                }
                foreach (Drawing drawing in m_drawings)
                {
                    // Each drawing trims its own empty nodes before its element is attached.
                    // AppendChild requires drawing.xml to belong to this summary's document, so
                    // item elements must be built from the shared XmlDocument; an element that
                    // already has another parent is moved here.
                    drawing.removeEmptyXmlNodes();
                    xe.AppendChild(drawing.xml);
                }
            }
        }

        public List<SurveyDatabase> SurveyDatabases
        {
            get
            {
                return m_SvDBs;
            }
            set
            {
                m_SvDBs = value;
                var xe = m_xeSvDBs;
                xe.SetAttribute("Count", m_SvDBs.Count.ToString());
                XmlNode xn = xe.FirstChild;
                while (xn != null)
                {
                    xe.RemoveChild(xn);
                    xn = xe.FirstChild;
                }
                foreach (SurveyDatabase db in m_SvDBs)
                {
                    // Survey databases are attached as they are, without the trimming step that
                    // drawings get.
                    xe.AppendChild(db.xml);
                }
            }
        }

        public List<ShortcutProjectInfo> ShortcutProjects
        {
            get
            {
                return m_shortcutProjects;
            }
            set
            {
                m_shortcutProjects = value;
                var xe = m_xeShortcutProjects;
                xe.SetAttribute("Count", m_shortcutProjects.Count.ToString());
                XmlNode xn = xe.FirstChild;
                while (xn != null)
                {
                    xe.RemoveChild(xn);
                    xn = xe.FirstChild;
                }
                foreach (ShortcutProjectInfo project in m_shortcutProjects)
                {
                    // Same replace-all pattern as Drawings, with each project's xml attached
                    // unchanged.
                    xe.AppendChild(project.xml);
                }
            }
        }
    }
}
