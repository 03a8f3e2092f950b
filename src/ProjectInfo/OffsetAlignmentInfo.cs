/*
 * Marks an alignment as offset by its type alone; all of its data and XML come from AlignmentInfo.
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A offset alignment of a drawing or a site.
    /// </summary>
    public class OffsetAlignmentInfo : AlignmentInfo
    {

        /// <summary>
        /// Hands every argument unchanged to AlignmentInfo, so only the type, as in SiteInfo's
        /// OffsetAlignments list, sets offset alignments apart.
        /// </summary>
        public OffsetAlignmentInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, bool bIsReference, List<ProfileInfo> profiles, List<ProfileViewInfo> profileViews, List<SampleLineGroupInfo> sampleLineGroups, string sDrawing)
            : base(ref xmlDoc, sName, sDescription, sStyle, bIsReference, profiles, profileViews, sampleLineGroups, sDrawing)
        {
        }
    }
}
