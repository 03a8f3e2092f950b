/*
 * A curb return alignment shortcut, also serialized under the element name "Alignment".
 */
namespace ProjectInfo
{
    using System.Xml;

    public class ShortcutCurbReturnAlignmentInfo : ShortcutAlignmentInfo
    {

        public ShortcutCurbReturnAlignmentInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Alignment");
        }
    }
}
