namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// The shortcut to a pipe network, as a "PipeNetwork" element.
    /// </summary>
    public class ShortcutPipeNetworkInfo : ShortcutInfo
    {

        public ShortcutPipeNetworkInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("PipeNetwork");
        }
    }
}
