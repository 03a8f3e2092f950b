/*
 * Models one pipe network as a "PipeNetwork" XML element that stays in step with its properties.
 * Each string setter stores the value in its field and then overwrites the matching attribute on
 * that element. The Pipes and Structures setters create their container elements the first time a
 * non-empty list is assigned. They then fill the containers with each child's own element, so
 * edits made later to a child still appear in the network's XML. The constructor must create the
 * element before any setter runs, because every setter writes to it.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Holds one pipe network, its layers and label styles, and the child "Pipes" and "Structures"
    /// lists as nested elements.
    /// </summary>
    public class PipeNetworkInfo : BaseInfo
    {

        /// <summary>
        /// Every field starts as "", so a getter returns "" until its property is set. The matching
        /// attribute is absent until then.
        /// </summary>
        private string m_sRefAlignment = "";
        private string m_sRefSurface = "";
        private string m_sPartsList = "";
        private string m_sSectionLayer = "";
        private string m_sPipePlanLabelStyle = "";
        private string m_sPipePlanLayer = "";
        private string m_sPipeProfileLabelStyle = "";
        private string m_sPipeProfileLayer = "";
        private string m_sStructurePlanLabelStyle = "";
        private string m_sStructurePlanLayer = "";
        private string m_sStructureProfileLabelStyle = "";
        private string m_sStructureProfileLayer = "";
        /// <summary>
        /// Both lists start empty, and no container element exists until a non-empty list is
        /// assigned to Pipes or Structures.
        /// </summary>
        private List<PipeInfo> m_pipes = new List<PipeInfo>();
        private List<StructureInfo> m_structures = new List<StructureInfo>();
        /// <summary>
        /// Stays null until the first non-empty Pipes assignment. After that it always refers to
        /// the same attached element.
        /// </summary>
        private XmlElement m_xePipes;
        private XmlElement m_xeStructures;

        /// <summary>
        /// XmlDoc is assigned first because the Pipes and Structures setters create their container
        /// elements from it.
        /// </summary>
        public PipeNetworkInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sRefAlignment, string sRefSurface, bool bIsReference, string sDrawing)
        {
            XmlDoc = xmlDoc;
            // The element must exist before the assignments below, because each setter here writes
            // an attribute on it.
            xml = xmlDoc.CreateElement("PipeNetwork");

            Name = sName;
            Description = sDescription;
            Drawing = sDrawing;
            IsReference = bIsReference;
            ReferenceAlignment = sRefAlignment;
            ReferenceSurface = sRefSurface;
        }

        public string ReferenceAlignment
        {
            get
            {
                return this.m_sRefAlignment;
            }
            set
            {
                this.m_sRefAlignment = value;
                // SetAttribute replaces any earlier value, so the element holds only the latest
                // assignment.
                xml.SetAttribute("ReferenceAlignment", this.m_sRefAlignment);
            }
        }

        public string ReferenceSurface
        {
            get
            {
                return this.m_sRefSurface;
            }
            set
            {
                this.m_sRefSurface = value;
                xml.SetAttribute("ReferenceSurface", this.m_sRefSurface);
            }
        }

        /// <summary>
        /// The constructor does not set this property or any of the layer and style properties
        /// below. For example, a new network has no "PartsList" attribute until PartsList is
        /// assigned.
        /// </summary>
        public string PartsList
        {
            get
            {
                return this.m_sPartsList;
            }
            set
            {
                this.m_sPartsList = value;
                xml.SetAttribute("PartsList", this.m_sPartsList);
            }
        }

        public string SectionLayer
        {
            get
            {
                return this.m_sSectionLayer;
            }
            set
            {
                this.m_sSectionLayer = value;
                xml.SetAttribute("SectionLayer", this.m_sSectionLayer);
            }
        }

        public string PipePlanLabelStyle
        {
            get
            {
                return this.m_sPipePlanLabelStyle;
            }
            set
            {
                this.m_sPipePlanLabelStyle = value;
                xml.SetAttribute("PipePlanLabelStyle", this.m_sPipePlanLabelStyle);
            }
        }

        public string PipePlanLayer
        {
            get
            {
                return this.m_sPipePlanLayer;
            }
            set
            {
                this.m_sPipePlanLayer = value;
                xml.SetAttribute("PipePlanLayer", this.m_sPipePlanLayer);
            }
        }

        public string PipeProfileLabelStyle
        {
            get
            {
                return this.m_sPipeProfileLabelStyle;
            }
            set
            {
                this.m_sPipeProfileLabelStyle = value;
                xml.SetAttribute("PipeProfileLabelStyle", this.m_sPipeProfileLabelStyle);
            }
        }

        public string PipeProfileLayer
        {
            get
            {
                return this.m_sPipeProfileLayer;
            }
            set
            {
                this.m_sPipeProfileLayer = value;
                xml.SetAttribute("PipeProfileLayer", this.m_sPipeProfileLayer);
            }
        }

        public string StructurePlanLabelStyle
        {
            get
            {
                return this.m_sStructurePlanLabelStyle;
            }
            set
            {
                this.m_sStructurePlanLabelStyle = value;
                xml.SetAttribute("StructurePlanLabelStyle", this.m_sStructurePlanLabelStyle);
            }
        }

        public string StructurePlanLayer
        {
            get
            {
                return this.m_sStructurePlanLayer;
            }
            set
            {
                this.m_sStructurePlanLayer = value;
                xml.SetAttribute("StructurePlanLayer", this.m_sStructurePlanLayer);
            }
        }

        public string StructureProfileLabelStyle
        {
            get
            {
                return this.m_sStructureProfileLabelStyle;
            }
            set
            {
                this.m_sStructureProfileLabelStyle = value;
                xml.SetAttribute("StructureProfileLabelStyle", this.m_sStructureProfileLabelStyle);
            }
        }

        public string StructureProfileLayer
        {
            get
            {
                return this.m_sStructureProfileLayer;
            }
            set
            {
                this.m_sStructureProfileLayer = value;
                xml.SetAttribute("StructureProfileLayer", this.m_sStructureProfileLayer);
            }
        }

        public List<PipeInfo> Pipes
        {
            get
            {
                // The stored list itself is returned. Adding items through it does not touch the
                // XML until the list is assigned again.
                return this.m_pipes;
            }
            // Assigning an empty list replaces the stored list but leaves any earlier "Pipes"
            // element and its Count untouched, so the XML can disagree with the property.
            set
            {
                this.m_pipes = value;
                // A null list throws here, after the field has already been replaced. An empty
                // list returns before any XML change.
                if (m_pipes.Count <= 0) return;
                // The container is created and attached only once, so reassigning the list reuses
                // it instead of appending a second "Pipes" element.
                if (m_xePipes is null)
                {
                    // The container is appended to the end of the network element. Whichever of
                    // Pipes or Structures is first given a non-empty list appears first in the
                    // XML.
                    m_xePipes = XmlDoc.CreateElement("Pipes");
                    xml.AppendChild(m_xePipes);
                }
                var xe = m_xePipes;
                // Count is taken from the list, not from the appended children. For example, three
                // pipes give Count="3" and three child elements.
                xe.SetAttribute("Count", m_pipes.Count.ToString());
                // Old children are removed before the new ones are appended, which keeps the Count
                // attribute equal to the number of child elements.
                clearXmlElements(ref xe);
                foreach (PipeInfo p in m_pipes)
                {
                    // The pipe's own element is attached, so later changes to that PipeInfo still
                    // show up in the network's XML.
                    xe.AppendChild(p.xml);
                }
            }
        }

        public List<StructureInfo> Structures
        {
            get
            {
                // As with Pipes, the returned list is live. Mutating it leaves the "Structures"
                // element unchanged until the next assignment.
                return this.m_structures;
            }
            set
            {
                this.m_structures = value;
                // An empty list leaves the previous "Structures" element and its Count as they
                // were.
                if (m_structures.Count <= 0) return;
                if (m_xeStructures is null)
                {
                    m_xeStructures = XmlDoc.CreateElement("Structures");
                    // AppendChild requires the container to come from the same document as this
                    // element. That is why it is created through XmlDoc.
                    xml.AppendChild(m_xeStructures);
                }
                var xe = m_xeStructures;
                xe.SetAttribute("Count", m_structures.Count.ToString());
                clearXmlElements(ref xe);
                // AppendChild moves a node that is already attached, so a StructureInfo listed
                // twice ends up as one child. For example, the list [a, a] gives Count="2" but
                // only one child element.
                foreach (StructureInfo si in m_structures)
                {
                    xe.AppendChild(si.xml);
                }
            }
        }
    }
}
