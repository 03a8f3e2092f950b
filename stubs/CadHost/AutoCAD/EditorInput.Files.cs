// Stand-in for the CAD host's file prompts (Autodesk.AutoCAD.EditorInput): the file name is
// answered on the host program's command line instead of in a file dialog.
using System.IO;

namespace Autodesk.AutoCAD.EditorInput
{
    public class PromptOpenFileOptions : PromptOptions
    {
        public PromptOpenFileOptions(string message) : base(message) { }

        public string Filter { get; set; }
    }

    public class PromptSaveFileOptions : PromptOptions
    {
        public PromptSaveFileOptions(string message) : base(message) { }

        public string Filter { get; set; }
        public string InitialFileName { get; set; }
        public string InitialDirectory { get; set; }
    }

    public class PromptFileNameResult : PromptResult
    {
        internal PromptFileNameResult(PromptStatus status, string stringResult) : base(status, stringResult) { }
    }

    public partial class Editor
    {
        /// <summary>The full path of a file that exists.</summary>
        public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options)
        {
            return Ask(options, answer =>
            {
                if (File.Exists(answer))
                    return new PromptFileNameResult(PromptStatus.OK, Path.GetFullPath(answer));
                WriteMessage("\nFile not found.");
                return null;
            }, (status, text) => new PromptFileNameResult(status, text));
        }

        /// <summary>The full path of the file to write; a relative one is taken in the initial folder.</summary>
        public PromptFileNameResult GetFileNameForSave(PromptSaveFileOptions options)
        {
            return Ask(options, answer => new PromptFileNameResult(PromptStatus.OK, Path.GetFullPath(Path.Combine(options.InitialDirectory ?? "", answer))),
                (status, text) => new PromptFileNameResult(status, text));
        }
    }
}
