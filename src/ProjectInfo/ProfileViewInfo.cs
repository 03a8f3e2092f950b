/*
 * Represents a profile view as a "ProfileView" element from the given document, assigning name,
 * description, style, drawing and reference flag through inherited properties.
 */
namespace ProjectInfo
{
    using System.Xml;

    public class ProfileViewInfo : BaseInfo
    {

        public ProfileViewInfo(ref XmlDocument xmlDoc, string sName, string sDescription, string sStyle, bool bIsReference, string sDrawing)
        {
            xml = xmlDoc.CreateElement("ProfileView");

            Name = sName;
            Description = sDescription;
            Style = sStyle;
            Drawing = sDrawing;
            IsReference = bIsReference;
        }
    }
}
