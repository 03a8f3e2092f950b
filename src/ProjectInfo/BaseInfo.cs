namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Base of the summary's objects: each subclass creates its own element in its constructor,
    /// and every setter here writes its attribute on that element as well as the field.
    /// </summary>
    public class BaseInfo
    {

        private string m_sName = "";
        private string m_sDescription = "";
        private string m_sStyle = "";
        private string m_sLayer = "";
        private string m_sDrawing = "";
        private bool m_bIsReference;

        /// <summary>
        /// The summary's one document; the containers of a subclass's lists are created from it.
        /// </summary>
        public XmlDocument XmlDoc { get; set; }

        /// <summary>
        /// This object's element, attached by its owner to the owner's element.
        /// </summary>
        public XmlElement xml { get; set; }

        public string Name
        {
            get
            {
                return m_sName;
            }
            set
            {
                m_sName = value;
                xml.SetAttribute("Name", m_sName);
            }
        }

        public string Description
        {
            get
            {
                return m_sDescription;
            }
            set
            {
                m_sDescription = value;
                xml.SetAttribute("Description", m_sDescription);
            }
        }

        public string Style
        {
            get
            {
                return m_sStyle;
            }
            set
            {
                m_sStyle = value;
                xml.SetAttribute("Style", m_sStyle);
            }
        }

        public string Layer
        {
            get
            {
                return m_sLayer;
            }
            set
            {
                m_sLayer = value;
                xml.SetAttribute("Layer", m_sLayer);
            }
        }

        /// <summary>
        /// The path of the drawing the object was read from.
        /// </summary>
        public string Drawing
        {
            get
            {
                return m_sDrawing;
            }
            set
            {
                m_sDrawing = value;
                xml.SetAttribute("Drawing", m_sDrawing);
            }
        }

        /// <summary>
        /// True for an object that the drawing takes from a data shortcut.
        /// </summary>
        public bool IsReference
        {
            get
            {
                return m_bIsReference;
            }
            set
            {
                m_bIsReference = value;
                xml.SetAttribute("IsReference", XmlConvert.ToString(m_bIsReference));
            }
        }

        /// <summary>
        /// Removes the element's children one at a time from the front; its attributes stay.
        /// </summary>
        public void clearXmlElements(ref XmlElement xe)
        {
            XmlNode xn = xe.FirstChild;
            while (xn != null)
            {
                xe.RemoveChild(xn);
                xn = xe.FirstChild;
            }
        }

        /// <summary>
        /// Detaches the list containers that hold no element, so a list that was set empty leaves
        /// no section behind.
        /// </summary>
        public void removeEmptyXmlNodes()
        {
            XmlNode xn = xml.FirstChild;
            while (xn != null)
            {
                XmlNode xnNext = xn.NextSibling;
                if (!xn.HasChildNodes)
                {
                    xml.RemoveChild(xn);
                }
                xn = xnNext;
            }
        }

        /// <summary>
        /// Writes a list under its container, named after the list: the container is created and
        /// attached once, then its Count is set and its children replaced by the items' elements.
        /// </summary>
        protected void setXmlElements<T>(ref XmlElement xe, string sName, List<T> items) where T : BaseInfo
        {
            if (xe is null)
            {
                xe = XmlDoc.CreateElement(sName);
                xml.AppendChild(xe);
            }
            xe.SetAttribute("Count", XmlConvert.ToString(items.Count));
            clearXmlElements(ref xe);
            foreach (T item in items)
            {
                xe.AppendChild(item.xml);
            }
        }

        /// <summary>
        /// The same for a list of texts: each text is the attribute sAttribute of an element
        /// sItem.
        /// </summary>
        protected void setXmlElements(ref XmlElement xe, string sName, string sItem, string sAttribute, List<string> items)
        {
            if (xe is null)
            {
                xe = XmlDoc.CreateElement(sName);
                xml.AppendChild(xe);
            }
            xe.SetAttribute("Count", XmlConvert.ToString(items.Count));
            clearXmlElements(ref xe);
            foreach (string s in items)
            {
                XmlElement xeItem = XmlDoc.CreateElement(sItem);
                xeItem.SetAttribute(sAttribute, s);
                xe.AppendChild(xeItem);
            }
        }
    }
}
