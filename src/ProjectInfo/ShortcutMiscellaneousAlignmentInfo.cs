namespace ProjectInfo
{
    using System.Xml;

    public class ShortcutMiscellaneousAlignmentInfo : ShortcutAlignmentInfo
    {

        /// <summary>
        /// Writes "Alignment" like the other shortcut alignments; the project keeps miscellaneous alignments
        /// in a list of their own.
        /// </summary>
        public ShortcutMiscellaneousAlignmentInfo(ref XmlDocument xmlDoc)
        {
            this.XmlDoc = xmlDoc;
            xml = xmlDoc.CreateElement("Alignment");
        }
    }
}
