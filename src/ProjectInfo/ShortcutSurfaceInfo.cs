namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// The shortcut to a surface, as a "Surface" element.
    /// </summary>
    public class ShortcutSurfaceInfo : ShortcutInfo
    {

        public ShortcutSurfaceInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Surface");
        }
    }
}
