// Stand-in for the CAD host's drawing database (Autodesk.AutoCAD.DatabaseServices): the current
// layer and space, opening an object through the transaction manager, and opening it for write.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Database
    {
        /// <summary>The layer the CLAYER system variable names, 0 unless the drawing sets it.</summary>
        public ObjectId Clayer
        {
            get
            {
                object name;
                return ((LayerTable)LayerTableId.Object)[m_systemVariables.TryGetValue("CLAYER", out name) ? (string)name : "0"];
            }
        }

        /// <summary>Model space: the stand-in draws on no layout.</summary>
        public ObjectId CurrentSpaceId => ModelSpace.ObjectId;
    }

    public abstract partial class DBObject
    {
        /// <summary>Every object can be written to already.</summary>
        public void UpgradeOpen()
        {
        }
    }

    public partial class TransactionManager
    {
        /// <summary>The object, as the top transaction gives it.</summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) => TopTransaction.GetObject(id, mode);
    }
}
