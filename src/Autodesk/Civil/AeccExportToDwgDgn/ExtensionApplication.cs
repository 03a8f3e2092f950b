using System.Windows;

namespace Autodesk.Civil.AeccExportToDwgDgn
{
    /// <summary>
    /// The export program. Its window is WPF and isn't part of this build, so mainWind stays null.
    /// </summary>
    public class ExtensionApplication
    {
        internal static Window mainWind;
    }
}
