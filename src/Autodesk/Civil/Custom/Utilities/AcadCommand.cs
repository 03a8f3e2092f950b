namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Runs a command of the host from code.
    /// </summary>
    internal static class AcadCommand
    {
        /// <summary>
        /// Sends the command name and the answers to its prompts to the active document's command
        /// line, each ended as Enter ends it; an empty string is Enter alone.
        /// </summary>
        internal static void SendCommand(params string[] args)
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(string.Join("\n", args) + "\n", true, false, false);
        }
    }
}
