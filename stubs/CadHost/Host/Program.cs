// Stand-in for the CAD host program: opens a drawing, loads the plug-in and runs the command line.
using System;
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;

namespace CadHost
{
    public static class Program
    {
        private const string Usage = "usage: CadHost.exe DRAWING.xml [--save OUT.xml]";

        [STAThread]
        public static int Main(string[] args)
        {
            int save = Array.IndexOf(args, "--save");
            if (args.Length < 1 || args[0].StartsWith("--") || (save >= 0 && save + 1 >= args.Length))
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            string plugin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomTools.dll");
            Run(args[0], Console.In, Console.Out, Console.IsInputRedirected, plugin, save >= 0 ? args[save + 1] : null);
            return 0;
        }

        /// <summary>
        /// Opens the drawing as the active document, loads the plug-in, runs the commands of the
        /// input and, when asked, saves the drawing with what they changed.
        /// </summary>
        public static void Run(string drawing, TextReader input, TextWriter output, bool echo, string plugin, string saveAs)
        {
            CommandLine commandLine = Open(drawing, input, output, echo);
            Document doc = Application.DocumentManager.MdiActiveDocument;
            commandLine.Load(Assembly.LoadFrom(plugin));
            commandLine.Run();
            if (saveAs != null)
                DrawingFile.Write(doc.Database, saveAs);
        }

        /// <summary>Opens the drawing as the only, active document, with a command line on the input.</summary>
        public static CommandLine Open(string drawing, TextReader input, TextWriter output, bool echo)
        {
            Application.DocumentManager.CloseAll();
            Application.DocumentManager.Open(drawing);
            return new CommandLine(input, output, echo);
        }
    }
}
