/*
 * Opens the database's model space for read in one transaction and reports whether any entity's
 * runtime type lies in a namespace starting with Autodesk.Civil.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.AeccExportToDwgDgn.Source.ExportEntities
{
    /// <summary>
    /// Whether a drawing's model space holds civil objects.
    /// </summary>
    internal class HasAeccEntities
    {
        private readonly Database m_db;

        internal HasAeccEntities(Database db)
        {
            m_db = db;
        }

        internal bool HasC3DEntities()
        {
            using (Transaction tr = m_db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(m_db.BlockTableId, OpenMode.ForRead);
                foreach (ObjectId id in (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
                {
                    // The first matching object returns true at once. An empty model space, or one
                    // with no match, falls through to false after the read transaction is disposed
                    // uncommitted.
                    if (tr.GetObject(id, OpenMode.ForRead).GetType().Namespace.StartsWith("Autodesk.Civil"))
                        return true;
                }
            }
            return false;
        }
    }
}
