using System.Windows.Forms;
using Autodesk.Civil.AeccExportToDwgDgn.Properties;

namespace Autodesk.Civil.AeccExportToDwgDgn.View
{
    /// <summary>
    /// Tells that a source folder is read-only, so its drawings are left out, and asks whether
    /// the export goes on.
    /// </summary>
    public class SourceFolderReadOnlyTaskDialog
    {
        public enum FolderReadonlyOption
        {
            ContinueExport,
            CancelExport
        }

        private readonly string m_folder;

        public SourceFolderReadOnlyTaskDialog(string folder)
        {
            m_folder = folder;
        }

        public FolderReadonlyOption ShowDialog()
        {
            DialogResult result = MessageBox.Show("The folder " + m_folder + " is read-only: its drawings are left out of the export.",
                Resources.STRING_EXPORT_CIVIL_3D_DRAWING, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            return result == DialogResult.Cancel ? FolderReadonlyOption.CancelExport : FolderReadonlyOption.ContinueExport;
        }
    }
}
