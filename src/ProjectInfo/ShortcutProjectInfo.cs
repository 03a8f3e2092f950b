/*
 * Models one data shortcut project as a "ShortcutProject" element that gathers its shortcuts by
 * kind. Each of the seven list properties keeps its list in a field. When a list is assigned, its
 * setter hands it to setXmlElements along with that list's own container field and container name.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// One data shortcut project, as a "ShortcutProject" element with its shortcuts under
    /// containers named after the lists; removeEmptyXmlNodes drops the empty ones.
    /// </summary>
    public class ShortcutProjectInfo : BaseInfo
    {

        /// <summary>
        /// Each list starts empty, so a getter never returns null, and this class writes no
        /// container for a list until that list's setter is called.
        /// </summary>
        private List<ShortcutCenterlineAlignmentInfo> m_clAlignments = new List<ShortcutCenterlineAlignmentInfo>();
        private List<ShortcutOffsetAlignmentInfo> m_offsetAlignments = new List<ShortcutOffsetAlignmentInfo>();
        private List<ShortcutCurbReturnAlignmentInfo> m_curbReturnAlignments = new List<ShortcutCurbReturnAlignmentInfo>();
        private List<ShortcutMiscellaneousAlignmentInfo> m_miscAlignments = new List<ShortcutMiscellaneousAlignmentInfo>();
        private List<ShortcutSurfaceInfo> m_surfaces = new List<ShortcutSurfaceInfo>();
        private List<ShortcutPipeNetworkInfo> m_pipeNetworks = new List<ShortcutPipeNetworkInfo>();
        private List<ShortcutViewFrameGroupInfo> m_viewFrameGroups = new List<ShortcutViewFrameGroupInfo>();
        /// <summary>
        /// There is one container field per list, passed by ref so that every call of that list's
        /// setter hands setXmlElements the same field.
        /// </summary>
        private XmlElement m_xeClAlignments;
        private XmlElement m_xeOffsetAlignments;
        private XmlElement m_xeCurbReturnAlignments;
        private XmlElement m_xeMiscAlignments;
        private XmlElement m_xeSurfaces;
        private XmlElement m_xePipeNetworks;
        private XmlElement m_xeViewFrameGroups;

        /// <summary>
        /// Keeps the document and creates the "ShortcutProject" element; no name or other attribute
        /// is set here.
        /// </summary>
        public ShortcutProjectInfo(ref XmlDocument xmlDoc)
        {
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("ShortcutProject");
        }

        public List<ShortcutCenterlineAlignmentInfo> CenterlineAlignments
        {
            get
            {
                return m_clAlignments;
            }
            set
            {
                m_clAlignments = value;
                // setXmlElements runs only in the setter, so shortcuts added to the list returned
                // by the getter are not passed to it until the list is assigned again.
                setXmlElements(ref m_xeClAlignments, "CenterlineAlignments", m_clAlignments);
            }
        }

        public List<ShortcutOffsetAlignmentInfo> OffsetAlignments
        {
            get
            {
                return m_offsetAlignments;
            }
            set
            {
                m_offsetAlignments = value;
                // The children here are "Alignment" elements, the same name the miscellaneous
                // list's shortcuts use, so this container's name is what marks them as offset.
                setXmlElements(ref m_xeOffsetAlignments, "OffsetAlignments", m_offsetAlignments);
            }
        }

        public List<ShortcutCurbReturnAlignmentInfo> CurbReturnAlignments
        {
            get
            {
                return m_curbReturnAlignments;
            }
            set
            {
                m_curbReturnAlignments = value;
                setXmlElements(ref m_xeCurbReturnAlignments, "CurbReturnAlignments", m_curbReturnAlignments);
            }
        }

        public List<ShortcutMiscellaneousAlignmentInfo> MiscellaneousAlignments
        {
            get
            {
                return m_miscAlignments;
            }
            set
            {
                m_miscAlignments = value;
                setXmlElements(ref m_xeMiscAlignments, "MiscellaneousAlignments", m_miscAlignments);
            }
        }

        public List<ShortcutSurfaceInfo> Surfaces
        {
            get
            {
                return m_surfaces;
            }
            set
            {
                m_surfaces = value;
                setXmlElements(ref m_xeSurfaces, "Surfaces", m_surfaces);
            }
        }

        public List<ShortcutPipeNetworkInfo> PipeNetworks
        {
            get
            {
                return m_pipeNetworks;
            }
            set
            {
                m_pipeNetworks = value;
                setXmlElements(ref m_xePipeNetworks, "PipeNetworks", m_pipeNetworks);
            }
        }

        public List<ShortcutViewFrameGroupInfo> ViewFrameGroups
        {
            get
            {
                return m_viewFrameGroups;
            }
            set
            {
                m_viewFrameGroups = value;
                setXmlElements(ref m_xeViewFrameGroups, "ViewFrameGroups", m_viewFrameGroups);
            }
        }
    }
}
