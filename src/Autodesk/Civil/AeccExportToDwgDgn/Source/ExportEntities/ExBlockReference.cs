using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.AeccExportToDwgDgn.Source.ExportEntities
{
    internal static class ExBlockReference
    {
        /// <summary>
        /// Explodes each block reference of the collection: its parts go into the space (null:
        /// the reference's own), their ids into newIds (when given), and the reference is erased.
        /// </summary>
        internal static void ExplodeBlockReferenceCollection(Database db, BlockTableRecord space,
            ObjectIdCollection newIds, DBObjectCollection blockReferences)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (DBObject obj in blockReferences)
                {
                    BlockReference br = (BlockReference)tr.GetObject(obj.ObjectId, OpenMode.ForWrite);
                    BlockTableRecord owner = space ?? (BlockTableRecord)tr.GetObject(br.OwnerId, OpenMode.ForWrite);
                    DBObjectCollection parts = new DBObjectCollection();
                    br.Explode(parts);
                    foreach (Entity part in parts)
                    {
                        ObjectId id = owner.AppendEntity(part);
                        tr.AddNewlyCreatedDBObject(part, true);
                        if (newIds != null)
                            newIds.Add(id);
                    }
                    br.Erase();
                }
                tr.Commit();
            }
        }
    }
}
