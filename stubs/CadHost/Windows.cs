// Stand-in for the CAD host's user interface namespaces. Autodesk.Windows.TaskDialog shows task
// dialogs whose content is XAML of the host's own user interface, which can't be had or shown
// here. The other namespaces are imported by the plug-in's Utils.cs without a type of theirs
// being used; an internal marker makes each exist, and hides no name of the plug-in's.
using System;

namespace Autodesk.Windows
{
    public class TaskDialog
    {
        public static TaskDialog CreateFromFile(Uri contentUri, string key) => new TaskDialog();

        public int Show(IntPtr owner)
        {
            throw new NotSupportedException("The task dialog's content is XAML of the host's user interface, which doesn't run here.");
        }
    }
}

namespace Autodesk.AeccUi
{
    internal static class Marker
    {
    }
}

namespace Autodesk.AutoCAD.GraphicsInterface
{
    internal static class Marker
    {
    }
}

namespace Autodesk.AutoCAD.PlottingServices
{
    internal static class Marker
    {
    }
}

namespace Autodesk.Civil.Source
{
    internal static class Marker
    {
    }
}
