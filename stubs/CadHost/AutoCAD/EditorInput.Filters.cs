// Stand-in for the CAD host's selection (Autodesk.AutoCAD.EditorInput): objects picked on the host
// program's command line that a selection filter keeps.
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class PromptSelectionOptions
    {
        /// <summary>The prompt for taking objects out of the selection; picks only add here.</summary>
        public string MessageForRemoval { get; set; }
    }

    public partial class Editor
    {
        /// <summary>The objects picked (handles or ALL) that pass the filter; none passing is an error.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            PromptSelectionResult picked = GetSelection(options);
            if (picked.Status != PromptStatus.OK)
                return picked;
            ObjectId[] ids = picked.Value.GetObjectIds().Where(id => filter.Matches((Entity)id.Object)).ToArray();
            return new PromptSelectionResult(ids.Length > 0 ? PromptStatus.OK : PromptStatus.Error, ids.Length > 0 ? SelectionSet.FromObjectIds(ids) : null);
        }
    }
}
