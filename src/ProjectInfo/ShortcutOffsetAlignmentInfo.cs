namespace ProjectInfo
{
    using System.Xml;

    public class ShortcutOffsetAlignmentInfo : ShortcutAlignmentInfo
    {

        /// <summary>
        /// Writes "Alignment" like the other shortcut alignments; the project keeps offset alignments
        /// in a list of their own.
        /// </summary>
        public ShortcutOffsetAlignmentInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Alignment");
        }
    }
}
