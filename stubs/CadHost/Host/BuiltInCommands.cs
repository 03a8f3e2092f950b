// Stand-in for the CAD host program's own commands that the plug-in's jobs need: LINE (the outer
// command for 'GDD), SELECT (the pickfirst selection), LIST (what the drawing holds) and NETLOAD.
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace CadHost
{
    internal static class BuiltInCommands
    {
        [CommandMethod("LINE")]
        public static void DrawLine()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            PromptPointResult first = doc.Editor.GetPoint("Specify first point");
            if (first.Status != PromptStatus.OK)
                return;
            Point3d last = first.Value;
            while (true)
            {
                // This stub offers no Undo or Close option, unlike the host's LINE.
                PromptPointResult next = doc.Editor.GetPoint(new PromptPointOptions("Specify next point") { BasePoint = last, UseBasePoint = true, AllowNone = true });
                if (next.Status != PromptStatus.OK)
                    return;
                using (Transaction t = doc.Database.TransactionManager.StartTransaction())
                {
                    BlockTable blocks = (BlockTable)t.GetObject(doc.Database.BlockTableId, OpenMode.ForRead);
                    BlockTableRecord space = (BlockTableRecord)t.GetObject(blocks[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    space.AppendEntity(new Line(last, next.Value));
                    t.Commit();
                }
                last = next.Value;
            }
        }

        [CommandMethod("SELECT")]
        public static void Select()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionResult selection = ed.GetSelection();
            if (selection.Status != PromptStatus.OK)
                return;
            // This stub leaves the set as the pickfirst selection, while the host's SELECT keeps
            // it as the Previous selection.
            ed.SetImpliedSelection(selection.Value.GetObjectIds());
            ed.WriteMessage("\n{0} found", selection.Value.Count);
        }

        /// <summary>Lists the selected objects (the pickfirst selection, or ALL) as the drawing file holds them.</summary>
        [CommandMethod("LIST", CommandFlags.UsePickSet)]
        public static void List()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionResult selection = ed.SelectImplied();
            if (selection.Status != PromptStatus.OK)
                selection = ed.GetSelection();
            if (selection.Status != PromptStatus.OK)
                return;
            foreach (ObjectId id in selection.Value.GetObjectIds())
                ed.WriteMessage("\n" + DrawingFile.ToXml(id.Object));
        }

        [CommandMethod("NETLOAD")]
        public static void NetLoad()
        {
            string file = CommandLine.Current.Read("Assembly file name: ");
            if (!string.IsNullOrEmpty(file))
                CommandLine.Current.Load(Assembly.LoadFrom(file));
        }
    }
}
