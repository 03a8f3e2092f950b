namespace ProjectInfo
{
    using System.Xml;

    /// <summary>
    /// A region of a baseline, as a "BaselineRegion" element: its assembly and its start and end
    /// stations, as the station strings the report gives.
    /// </summary>
    public class BaselineRegionInfo : BaseInfo
    {

        public BaselineRegionInfo(ref XmlDocument xmlDoc, string sName, string sAssembly, string sStartStation, string sEndStation)
        {
            xml = xmlDoc.CreateElement("BaselineRegion");

            Name = sName;
            xml.SetAttribute("Assembly", sAssembly);
            xml.SetAttribute("StartStation", sStartStation);
            xml.SetAttribute("EndStation", sEndStation);
        }
    }
}
