/*
 * Builds the "Drawing" element for one drawing: zone and unit become attributes as they are set,
 * and nineteen typed feature lists each go under their own container. Every list setter stores its
 * list and passes it, with that list's container field, to setXmlElements, which creates the
 * container from XmlDoc on first use and attaches it here. XmlNode.AppendChild throws for a node
 * from another document, so items must come from the same document. Lists are written at the
 * moment they are set.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// One drawing of the summary: its path, units and zone as attributes of a "Drawing" element,
    /// and each feature list under a container named after the list. The report sets every list,
    /// empty or not, and removeEmptyXmlNodes then drops the empty containers.
    /// </summary>
    public class Drawing : BaseInfo
    {

        private string m_sCoordinateZone = "";
        private string m_sDrawingUnit = "";
        /// <summary>
        /// Each list starts empty, so a getter returns an empty list, not null, for a list the
        /// report never set; such a list has no container in the XML.
        /// </summary>
        private List<CenterlineAlignmentInfo> m_clAlignments = new List<CenterlineAlignmentInfo>();
        private List<OffsetAlignmentInfo> m_offsetAlignments = new List<OffsetAlignmentInfo>();
        private List<CurbReturnAlignmentInfo> m_curbReturnAlignments = new List<CurbReturnAlignmentInfo>();
        private List<MiscellaneousAlignmentInfo> m_miscAlignments = new List<MiscellaneousAlignmentInfo>();
        private List<AssemblyInfo> m_assemblies = new List<AssemblyInfo>();
        private List<CorridorInfo> m_corridors = new List<CorridorInfo>();
        private List<IntersectionInfo> m_intersections = new List<IntersectionInfo>();
        private List<PipeNetworkInfo> m_pipeNetworks = new List<PipeNetworkInfo>();
        private List<PointGroupInfo> m_pointGroups = new List<PointGroupInfo>();
        private List<PointInfo> m_points = new List<PointInfo>();
        private List<CatchmentInfo> m_catchments = new List<CatchmentInfo>();
        private List<SiteInfo> m_sites = new List<SiteInfo>();
        private List<SurfaceInfo> m_surfaces = new List<SurfaceInfo>();
        private List<SurveyFigureInfo> m_surveyFigures = new List<SurveyFigureInfo>();
        private List<SurveyNetworkInfo> m_surveyNetworks = new List<SurveyNetworkInfo>();
        private List<ViewFrameGroupInfo> m_viewFrameGroups = new List<ViewFrameGroupInfo>();
        private List<PointCloudInfo> m_pointClouds = new List<PointCloudInfo>();
        private List<DrawingCustomPropertyInfo> m_customProperties = new List<DrawingCustomPropertyInfo>();
        private List<ExternalReferenceInfo> m_xrefs = new List<ExternalReferenceInfo>();

        /// <summary>
        /// Container elements, one per list, null until that list is first set; each setter passes
        /// its own field by ref so setXmlElements can store the element it creates and reuse it on
        /// later sets.
        /// </summary>
        private XmlElement m_xeClAlignments;
        private XmlElement m_xeOffsetAlignments;
        private XmlElement m_xeCurbReturnAlignments;
        private XmlElement m_xeMiscAlignments;
        private XmlElement m_xeAssemblies;
        private XmlElement m_xeCorridors;
        private XmlElement m_xeIntersections;
        private XmlElement m_xePipeNetworks;
        private XmlElement m_xePointGroups;
        private XmlElement m_xePoints;
        private XmlElement m_xeCatchments;
        private XmlElement m_xeSites;
        private XmlElement m_xeSurfaces;
        private XmlElement m_xeSurveyFigures;
        private XmlElement m_xeSurveyNetworks;
        private XmlElement m_xeViewFrameGroups;
        private XmlElement m_xePointClouds;
        private XmlElement m_xeCustomProperties;
        private XmlElement m_xeXrefs;

        public Drawing(ref XmlDocument xmlDoc)
        {
            // Stored first because every list setter creates its container from XmlDoc; no
            // attribute is written here, so zone and unit appear only once their setters run.
            XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Drawing");
        }

        public string CoordinateZone
        {
            get
            {
                return m_sCoordinateZone;
            }
            set
            {
                // Written straight onto the Drawing element; setting it twice overwrites the one
                // attribute rather than adding another.
                m_sCoordinateZone = value;
                xml.SetAttribute("CoordinateZone", m_sCoordinateZone);
            }
        }

        public string DrawingUnit
        {
            get
            {
                return m_sDrawingUnit;
            }
            set
            {
                // As with CoordinateZone, the field and the "DrawingUnit" attribute are set
                // together in this setter.
                m_sDrawingUnit = value;
                xml.SetAttribute("DrawingUnit", m_sDrawingUnit);
            }
        }

        public List<CenterlineAlignmentInfo> CenterlineAlignments
        {
            get
            {
                return m_clAlignments;
            }
            set
            {
                m_clAlignments = value;
                // The first set appends the container after any already present, so sections
                // follow the order in which lists are first set, not field order: setting Points,
                // then CenterlineAlignments, puts "Points" first.
                setXmlElements(ref m_xeClAlignments, "CenterlineAlignments", m_clAlignments);
            }
        }
        public List<OffsetAlignmentInfo> OffsetAlignments
        {
            get
            {
                return m_offsetAlignments;
            }
            set
            {
                m_offsetAlignments = value;
                // A later set reuses m_xeOffsetAlignments in place: set with two alignments, then
                // with five, the same container ends with Count="5" and exactly those five
                // children.
                setXmlElements(ref m_xeOffsetAlignments, "OffsetAlignments", m_offsetAlignments);
            }
        }
        public List<CurbReturnAlignmentInfo> CurbReturnAlignments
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
        public List<MiscellaneousAlignmentInfo> MiscellaneousAlignments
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
        public List<AssemblyInfo> Assemblies
        {
            get
            {
                return m_assemblies;
            }
            set
            {
                m_assemblies = value;
                // Unlike the list setters of AssemblyInfo and CorridorInfo, there is no early
                // return: zero assemblies gives an "Assemblies" container with Count="0" and no
                // children, which removeEmptyXmlNodes detaches because it has no child nodes.
                setXmlElements(ref m_xeAssemblies, "Assemblies", m_assemblies);
            }
        }
        public List<CorridorInfo> Corridors
        {
            get
            {
                return m_corridors;
            }
            set
            {
                m_corridors = value;
                // Each corridor's element moves here with everything under it, including its
                // "Baselines" container, so the whole corridor tree sits under this section.
                setXmlElements(ref m_xeCorridors, "Corridors", m_corridors);
            }
        }
        public List<IntersectionInfo> Intersections
        {
            get
            {
                return m_intersections;
            }
            set
            {
                m_intersections = value;
                setXmlElements(ref m_xeIntersections, "Intersections", m_intersections);
            }
        }
        public List<PipeNetworkInfo> PipeNetworks
        {
            get
            {
                return m_pipeNetworks;
            }
            set
            {
                m_pipeNetworks = value;
                // A null value is stored in the field, then setXmlElements throws when it reads
                // Count, after it has already created and attached the container on a first set.
                setXmlElements(ref m_xePipeNetworks, "PipeNetworks", m_pipeNetworks);
            }
        }
        public List<PointGroupInfo> PointGroups
        {
            get
            {
                return m_pointGroups;
            }
            set
            {
                m_pointGroups = value;
                setXmlElements(ref m_xePointGroups, "PointGroups", m_pointGroups);
            }
        }
        public List<PointInfo> Points
        {
            get
            {
                return m_points;
            }
            set
            {
                m_points = value;
                // The getter hands back the stored list itself; adding points to it after the set
                // changes the list but not the XML until Points is set again.
                setXmlElements(ref m_xePoints, "Points", m_points);
            }
        }
        public List<CatchmentInfo> Catchments
        {
            get
            {
                return m_catchments;
            }
            set
            {
                m_catchments = value;
                setXmlElements(ref m_xeCatchments, "Catchments", m_catchments);
            }
        }
        public List<SiteInfo> Sites
        {
            get
            {
                return m_sites;
            }
            set
            {
                m_sites = value;
                // XmlNode.AppendChild moves a node that already has a parent, so a site object
                // placed in two lists keeps its element only under the container written last.
                setXmlElements(ref m_xeSites, "Sites", m_sites);
            }
        }
        public List<SurfaceInfo> Surfaces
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
        public List<SurveyFigureInfo> SurveyFigures
        {
            get
            {
                return m_surveyFigures;
            }
            set
            {
                m_surveyFigures = value;
                setXmlElements(ref m_xeSurveyFigures, "SurveyFigures", m_surveyFigures);
            }
        }
        public List<SurveyNetworkInfo> SurveyNetworks
        {
            get
            {
                return m_surveyNetworks;
            }
            set
            {
                m_surveyNetworks = value;
                setXmlElements(ref m_xeSurveyNetworks, "SurveyNetworks", m_surveyNetworks);
            }
        }
        public List<ViewFrameGroupInfo> ViewFrameGroups
        {
            get
            {
                return m_viewFrameGroups;
            }
            set
            {
                m_viewFrameGroups = value;
                // clearXmlElements empties the container before the new groups go in, so a second
                // set replaces the groups of the first rather than adding to them.
                setXmlElements(ref m_xeViewFrameGroups, "ViewFrameGroups", m_viewFrameGroups);
            }
        }
        public List<PointCloudInfo> PointClouds
        {
            get
            {
                return m_pointClouds;
            }
            set
            {
                m_pointClouds = value;
                setXmlElements(ref m_xePointClouds, "PointClouds", m_pointClouds);
            }
        }
        public List<DrawingCustomPropertyInfo> CustomProperties
        {
            get
            {
                return m_customProperties;
            }
            set
            {
                m_customProperties = value;
                // Each DrawingCustomPropertyInfo element carries its Name and Value attributes
                // into the "CustomProperties" container.
                setXmlElements(ref m_xeCustomProperties, "CustomProperties", m_customProperties);
            }
        }
        public List<ExternalReferenceInfo> Xrefs
        {
            get
            {
                return m_xrefs;
            }
            set
            {
                m_xrefs = value;
                // The container is named "Xrefs" rather than after its items; it holds one
                // "ExternalReference" element per reference, with Count giving how many.
                setXmlElements(ref m_xeXrefs, "Xrefs", m_xrefs);
            }
        }
    }
}
