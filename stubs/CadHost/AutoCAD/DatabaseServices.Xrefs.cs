// Stand-in for the CAD host's external references (Autodesk.AutoCAD.DatabaseServices): a block
// with a PathName is an xref to that drawing file (beside the drawing when the path is relative).
// Resolving reads the file; binding copies its model space into the block; detaching erases the
// block and its references. An xref whose file isn't there, one set unloaded (IsUnloaded) and one
// that no block reference inserts have that status. The stand-in resolves no xrefs nested in an
// xref.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using CadHost;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum XrefStatus
    {
        NotAnXref,
        Resolved,
        Unresolved,
        FileNotFound,
        Unloaded,
        Unreferenced
    }

    public partial class ObjectIdCollection : Collection<ObjectId>
    {
    }

    public partial class BlockTableRecord
    {
        internal Database m_xrefDatabase;
        internal bool m_fileNotFound;

        public string PathName { get; set; } = string.Empty;
        public bool IsUnloaded { get; set; }

        public XrefStatus XrefStatus => PathName.Length == 0 ? XrefStatus.NotAnXref : IsUnloaded ? XrefStatus.Unloaded
            : m_xrefDatabase != null ? (Database.m_objects.OfType<BlockReference>().Any(r => !r.IsErased && string.Equals(r.Name, Name, System.StringComparison.OrdinalIgnoreCase)) ? XrefStatus.Resolved : XrefStatus.Unreferenced)
            : m_fileNotFound ? XrefStatus.FileNotFound : XrefStatus.Unresolved;

        /// <summary>The xref's drawing once resolved; unresolved, an empty drawing under its path if asked for.</summary>
        public Database GetXrefDatabase(bool includeUnresolved) =>
            m_xrefDatabase ?? (includeUnresolved && PathName.Length > 0 ? new Database { Filename = PathName } : null);
    }

    public class XrefGraphNode
    {
        private readonly BlockTableRecord m_record;

        internal XrefGraphNode(string name, BlockTableRecord record)
        {
            Name = name;
            m_record = record;
        }

        public string Name { get; }
        public ObjectId BlockTableRecordId => m_record.ObjectId;
        public XrefStatus XrefStatus => m_record.XrefStatus;
        public bool IsNested => false;
    }

    /// <summary>The drawing (node 0, its model space) and its xrefs, in the block table's order.</summary>
    public class XrefGraph
    {
        private readonly List<XrefGraphNode> m_nodes = new List<XrefGraphNode>();

        internal XrefGraph(Database database)
        {
            m_nodes.Add(new XrefGraphNode(Path.GetFileNameWithoutExtension(database.Filename), database.ModelSpace));
            m_nodes.AddRange(database.Xrefs.Select(x => new XrefGraphNode(x.Name, x)));
        }

        public int NumNodes => m_nodes.Count;

        public XrefGraphNode GetXrefNode(int index) => m_nodes[index];
    }

    public partial class Database
    {
        internal IEnumerable<BlockTableRecord> Xrefs =>
            ((BlockTable)BlockTableId.Object).Cast<ObjectId>().Select(id => (BlockTableRecord)id.Object).Where(b => b.PathName.Length > 0).ToList();

        public void ResolveXrefs(bool useThreadEngine, bool doNewOnly)
        {
            foreach (BlockTableRecord xref in Xrefs.Where(x => !doNewOnly || x.m_xrefDatabase == null))
            {
                string path = Filename.Length == 0 ? xref.PathName : Path.Combine(Path.GetDirectoryName(Filename), xref.PathName);
                xref.m_xrefDatabase = File.Exists(path) ? DrawingFile.Read(path) : null;
                xref.m_fileNotFound = xref.m_xrefDatabase == null;
            }
        }

        public XrefGraph GetHostDwgXrefGraph(bool includeGhosts) => new XrefGraph(this);

        public void DetachXref(ObjectId xrefId)
        {
            BlockTableRecord xref = (BlockTableRecord)xrefId.Object;
            foreach (BlockReference reference in m_objects.OfType<BlockReference>().Where(r => string.Equals(r.Name, xref.Name, System.StringComparison.OrdinalIgnoreCase)))
                reference.Erase();
            xref.Erase();
        }

        /// <summary>
        /// Makes each resolved xref an ordinary block holding its drawing's model space. A bind
        /// (not an insert) gives the layers it brings the xref's name and $0$ in front.
        /// </summary>
        public void BindXrefs(ObjectIdCollection xrefIds, bool insertBind)
        {
            LayerTable layers = (LayerTable)LayerTableId.Object;
            foreach (ObjectId id in xrefIds)
            {
                BlockTableRecord xref = (BlockTableRecord)id.Object;
                foreach (ObjectId entityId in xref.m_xrefDatabase.ModelSpace)
                {
                    Entity copy = (Entity)entityId.Object.Copy();
                    if (!insertBind && copy.Layer != "0")
                        copy.Layer = xref.Name + "$0$" + copy.Layer;
                    if (!layers.Has(copy.Layer))
                        layers.Add(new LayerTableRecord { Name = copy.Layer });
                    xref.AppendEntity(copy);
                }
                xref.PathName = string.Empty;
                xref.m_xrefDatabase = null;
            }
        }
    }
}
