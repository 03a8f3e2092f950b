namespace Autodesk.Civil.AeccExportToDwgDgn.ViewModel
{
    /// <summary>
    /// The export window's model and its commands. The window is WPF and isn't part of this
    /// build, so the commands hold no action of their own.
    /// </summary>
    public class ExportViewModel
    {
        public HelpCommand HelpCommand { get; set; }
        public ExportCommand ExportCommand { get; set; }
        public CloseCommand CloseCommand { get; set; }
    }

    public class HelpCommand
    {
    }

    public class ExportCommand
    {
        public ExportCommand(ExportViewModel viewModel)
        {
        }
    }

    public class CloseCommand
    {
        public CloseCommand(ExportViewModel viewModel)
        {
        }
    }
}
