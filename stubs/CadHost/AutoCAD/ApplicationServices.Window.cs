// Stand-in for the CAD host's document window (Autodesk.AutoCAD.Windows and
// ApplicationServices): the host program draws in no window of its own, so a document's window is
// taken as the screen's working area, where the drawing window of a maximized host would be.
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>A document's window.</summary>
    public class Window
    {
        internal Window()
        {
        }
    }

    public static class WindowExtension
    {
        public static Point GetLocation(this Window window) => Screen.PrimaryScreen.WorkingArea.Location;

        public static Size GetSize(this Window window) => Screen.PrimaryScreen.WorkingArea.Size;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public partial class Document
    {
        public Window Window { get; } = new Window();
    }
}
