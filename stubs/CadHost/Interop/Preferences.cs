// Stand-in for the CAD host's preferences and help (Autodesk.AutoCAD.Interop and
// ApplicationServices): the host's help viewer isn't part of the stand-in, so asking for a help
// topic names it on the command line.
using CadHost;

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadPreferences
    {
        public AcadPreferencesFiles Files { get; } = new AcadPreferencesFiles();
    }

    public class AcadPreferencesFiles
    {
        public string HelpFilePath { get; set; } = string.Empty;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static void InvokeHelp(string helpFile, string helpTopic)
        {
            CommandLine.Current.Write("\nHelp: " + helpTopic);
        }
    }
}
