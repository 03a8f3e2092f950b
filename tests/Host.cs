using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
            File.Delete(Profile);
            string saved = Path.Combine(Folder, "saved.xml");
            StringWriter writer = new StringWriter();
            CadHost.Program.Run(Write("drawing.xml", drawing), new StringReader(string.Join("\n", lines) + "\n"), writer, true,
                typeof(ExtraTransparentCommands).Assembly.Location, saved);
            output = writer.ToString();
            return XDocument.Load(saved);
        }

        /// <summary>
        /// Opens the drawing with the plug-in loaded and the lines as the command line's input, for a
        /// test that then runs a command itself (Command) and drives its dialog; the writer gets what
        /// the command line shows.
        /// </summary>
        public static StringWriter Open(string drawing, params string[] lines)
        {
            File.Delete(Profile);
            StringWriter writer = new StringWriter();
            CadHost.Program.Open(Write("drawing.xml", drawing), new StringReader(string.Join("\n", lines) + "\n"), writer, true)
                .Load(typeof(ExtraTransparentCommands).Assembly);
            return writer;
        }

        /// <summary>Runs the command through the host's command dispatcher, as if typed at Command:.</summary>
        public static void Command(string name) => CadHost.CommandLine.Current.Execute(name, false);

        /// <summary>A folder of the tests' own files, made anew for each run.</summary>
        public static string Folder { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CustomToolsTests", Path.GetRandomFileName())).FullName;

        // Each session starts as a new user would, with an empty profile.
        static readonly string Profile = Path.Combine(Folder, "profile.xml");

        static Host()
        {
            Autodesk.AutoCAD.ApplicationServices.UserConfigurationManager.FileName = Profile;
        }

        /// <summary>Writes the text to a file of the tests' folder and gives its path.</summary>
        public static string Write(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Runs the action on the first visible form that matches, once it shows: inside the modal
        /// loop of ShowDialog, on the thread that shows it.
        /// </summary>
        public static void OnForm(Func<Form, bool> match, Action<Form> action)
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                Application.Idle -= idle;
                action(form);
            };
            Application.Idle += idle;
        }

        public static void OnForm<T>(Action<T> action) where T : Form => OnForm(f => f is T, f => action((T)f));

        /// <summary>The text of a message box (Mono's message box draws it, so it is no control).</summary>
        public static string MessageText(Form messageBox) =>
            (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);

        /// <summary>The start and end points of the drawing's lines, in the order they were drawn.</summary>
        public static double[][] Lines(XDocument drawing)
        {
            return drawing.Root.Elements("Line")
                .Select(l => (l.Attribute("StartPoint").Value + "," + l.Attribute("EndPoint").Value).Split(',').Select(double.Parse).ToArray())
                .ToArray();
        }
    }
}
