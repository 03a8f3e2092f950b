using MSDGN = Bentley.Interop.MicroStationDGN;

namespace Autodesk.Civil.AeccExportToDwgDgn.Source
{
    /// <summary>
    /// The DGN editor's automation, when it is installed; pApp is null otherwise.
    /// </summary>
    internal class MsApi
    {
        internal MSDGN.Application pApp = Utils.IsMicroStationInstalled ? new MSDGN.Application() : null;
    }
}
