/*
 * A centerline alignment shortcut, serialized as the same "Alignment" element as its base class.
 */
namespace ProjectInfo
{
    using System.Xml;

    public class ShortcutCenterlineAlignmentInfo : ShortcutAlignmentInfo
    {

        public ShortcutCenterlineAlignmentInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Alignment");
        }
    }
}
