using System.Collections.Generic;

namespace Autodesk.Civil.AeccExportToDwgDgn.ViewModel
{
    /// <summary>
    /// The drawings to export, one tree item each.
    /// </summary>
    public class ExportLayoutsViewModel
    {
        public List<ExportTreeViewItem> ExportLayouts { get; set; }
    }

    /// <summary>
    /// A drawing's item in the export tree.
    /// </summary>
    public class ExportTreeViewItem
    {
        public string FileName { get; set; }
    }
}
