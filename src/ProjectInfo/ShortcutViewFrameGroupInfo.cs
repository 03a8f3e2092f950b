namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// The shortcut to a view frame group, as a "ViewFrameGroup" element.
    /// </summary>
    public class ShortcutViewFrameGroupInfo : ShortcutInfo
    {

        public ShortcutViewFrameGroupInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("ViewFrameGroup");
        }
    }
}
