/*
 * Gives the miscellaneous kind of alignment its own class, so a drawing can hold these in the
 * typed list written under "MiscellaneousAlignments".
 */
namespace ProjectInfo
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A miscellaneous alignment of a drawing or a site.
    /// </summary>
    public class MiscellaneousAlignmentInfo : AlignmentInfo
    {

        /// <summary>
        /// All arguments go unchanged to AlignmentInfo, which builds the "Alignment" element and
        /// its containers; nothing here sets Type.
        /// </summary>
        public MiscellaneousAlignmentInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, bool bIsReference, List<ProfileInfo> profiles, List<ProfileViewInfo> profileViews, List<SampleLineGroupInfo> sampleLineGroups, string sDrawing)
            : base(ref xmlDoc, sName, sDescription, sStyle, bIsReference, profiles, profileViews, sampleLineGroups, sDrawing)
        {
        }
    }
}
