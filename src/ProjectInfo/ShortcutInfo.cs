namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Base of the data shortcuts: one shortcut file names one object of a project's drawing. The
    /// subclasses pick the element name; this one writes "Shortcut".
    /// </summary>
    public class ShortcutInfo : BaseInfo
    {

        private string m_sProject = "";
        private string m_sProjectDesc = "";
        private string m_sHandle = "";
        private List<string> m_consumerDrawings = new List<string>();
        private XmlElement m_xeConsumerDrawings;

        /// <summary>
        /// Leaves xml and XmlDoc unset for a derived constructor to set.
        /// </summary>
        public ShortcutInfo()
        {
        }

        public ShortcutInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Shortcut");
        }

        /// <summary>
        /// Reads the shortcut from its file: node is the file's
        /// /ProjectInfo/Shortcuts/Shortcut/Criteria/Object element, whose name, description and
        /// handle attributes name the object; the root's description attribute describes the
        /// project, whose name is its folder's.
        /// </summary>
        public virtual void setXmlData(ref XmlDocument xmlDoc, ref XmlNode node, string sProjectFolder)
        {
            Name = attributeValue(node, "name");
            Description = attributeValue(node, "description");
            Handle = attributeValue(node, "handle");
            Project = sProjectFolder;
            ProjectDesc = attributeValue(xmlDoc.DocumentElement, "description");
        }

        /// <summary>
        /// An attribute that the file leaves out reads as "".
        /// </summary>
        protected static string attributeValue(XmlNode node, string sName)
        {
            XmlAttribute xa = node.Attributes[sName];
            return xa == null ? "" : xa.Value;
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

        public string ProjectDesc
        {
            get
            {
                return m_sProjectDesc;
            }
            set
            {
                m_sProjectDesc = value;
                xml.SetAttribute("ProjectDesc", m_sProjectDesc);
            }
        }

        /// <summary>
        /// The object's handle in its source drawing; a profile shortcut finds its alignment's
        /// shortcut by it.
        /// </summary>
        public string Handle
        {
            get
            {
                return m_sHandle;
            }
            set
            {
                m_sHandle = value;
                xml.SetAttribute("Handle", m_sHandle);
            }
        }

        /// <summary>
        /// The paths of the drawings that hold a reference to the object, each as the Name of a
        /// "ConsumerDrawing" element; an empty list writes nothing.
        /// </summary>
        public List<string> ConsumerDrawings
        {
            get
            {
                return m_consumerDrawings;
            }
            set
            {
                m_consumerDrawings = value;
                if (m_consumerDrawings.Count <= 0) return;
                setXmlElements(ref m_xeConsumerDrawings, "ConsumerDrawings", "ConsumerDrawing", "Name", m_consumerDrawings);
            }
        }
    }
}
