using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.AeccExportToDwgDgn.ViewModel;

namespace Autodesk.Civil.AeccExportToDwgDgn.Source
{
    static partial class Utils
    {
        /// <summary>
        /// The drawing's item of the export tree. Its layouts under it belong to the export
        /// window, which is WPF and isn't part of this build.
        /// </summary>
        internal static ExportTreeViewItem GetTreeViewItem(ExportViewModel vm, Database db, bool includeSheets)
        {
            return new ExportTreeViewItem { FileName = db.Filename };
        }
    }
}
