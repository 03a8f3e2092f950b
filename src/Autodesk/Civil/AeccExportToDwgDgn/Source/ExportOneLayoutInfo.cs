namespace Autodesk.Civil.AeccExportToDwgDgn.Source
{
    /// <summary>
    /// The layout being exported on its own; the export that fills it belongs to the export
    /// window, which is WPF and isn't part of this build.
    /// </summary>
    internal class ExportOneLayoutInfo
    {
    }
}
