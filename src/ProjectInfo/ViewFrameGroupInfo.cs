namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A view frame group of a drawing, as a "ViewFrameGroup" element; the report sets each base
    /// property on its own.
    /// </summary>
    public class ViewFrameGroupInfo : BaseInfo
    {

        public ViewFrameGroupInfo(ref XmlDocument xmlDoc)
        {
            xml = xmlDoc.CreateElement("ViewFrameGroup");
        }
    }
}
