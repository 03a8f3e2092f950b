using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Civil.Custom.AeccExtraTransparents;
using Xunit;

// The host's documents are shared by the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Runs the host program as its start command does, with the input's lines typed in.</summary>
    static class Host
    {
        public const string Empty = "<Drawing />";

        /// <summary>
        /// Opens the drawing (its XML text), loads the plug-in and runs the lines; gives back the
        /// saved drawing and what the command line showed.
        /// </summary>
        public static XDocument Run(string drawing, out string output, params string[] lines)
        {
            string dir = Path.Combine(Path.GetTempPath(), "CustomToolsTests");
            Directory.CreateDirectory(dir);
            string input = Path.Combine(dir, "drawing.xml"), saved = Path.Combine(dir, "saved.xml");
            File.WriteAllText(input, drawing);
            StringWriter writer = new StringWriter();
            CadHost.Program.Run(input, new StringReader(string.Join("\n", lines) + "\n"), writer, true,
                typeof(ExtraTransparentCommands).Assembly.Location, saved);
            output = writer.ToString();
            return XDocument.Load(saved);
        }

        /// <summary>The start and end points of the drawing's lines, in the order they were drawn.</summary>
        public static double[][] Lines(XDocument drawing)
        {
            return drawing.Root.Elements("Line")
                .Select(l => (l.Attribute("StartPoint").Value + "," + l.Attribute("EndPoint").Value).Split(',').Select(double.Parse).ToArray())
                .ToArray();
        }
    }
}
