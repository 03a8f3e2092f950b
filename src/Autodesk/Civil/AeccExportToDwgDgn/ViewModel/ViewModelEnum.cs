/*
 * Two enums hold the export window's choices: the output drawing version and the handling of
 * external references.
 */
namespace Autodesk.Civil.AeccExportToDwgDgn.ViewModel
{
    /// <summary>
    /// The choices of the export window.
    /// </summary>
    public static class ViewModelEnum
    {
        /// <summary>
        /// Current is listed first, so it is the enum's default value.
        /// </summary>
        public enum DwgVersion
        {
            Current,
            AutoCAD2013,
            AutoCAD2010,
            AutoCAD2007,
            AutoCAD2004,
            AutoCAD2000
        }

        public enum XREFOption
        {
            Ignore,
            Bind,
            BindInsert,
            BindExplode,
            BindInsertExplode,
            Detach
        }
    }
}
