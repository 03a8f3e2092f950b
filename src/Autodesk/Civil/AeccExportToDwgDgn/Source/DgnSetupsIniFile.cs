using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Civil.AeccExportToDwgDgn.Source
{
    /// <summary>
    /// The DGN mapping setups file (DgnSetups.ini): each [section] is an export mapping setup.
    /// It is read once, and again after Reset.
    /// </summary>
    internal class DgnSetupsIniFile
    {
        internal static readonly DgnSetupsIniFile GlobalDgnSetupsIniFile = new DgnSetupsIniFile();

        private List<string> m_exportMappingSetups;

        internal List<string> ExportMappingSetups
        {
            get
            {
                if (m_exportMappingSetups == null)
                {
                    m_exportMappingSetups = File.ReadAllLines(Utils.GetDgnMappingFilePath())
                        .Select(l => l.Trim()).Where(l => l.StartsWith("[") && l.EndsWith("]"))
                        .Select(l => l.Substring(1, l.Length - 2)).ToList();
                }
                return m_exportMappingSetups;
            }
        }

        internal void Reset()
        {
            m_exportMappingSetups = null;
        }
    }
}
