// Stand-in for the CAD host's drawing database (Autodesk.AutoCAD.DatabaseServices): an in-memory
// drawing of objects found by ObjectId or handle, with transactions, model space and layers.
// Objects stay readable after their transaction ends, and transactions nest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Holds a drawing in memory. Each object gets an id from a process-wide static registry and a
    /// handle unique within its drawing; tables and blocks list ids, and their enumerators skip
    /// erased ones. Transactions only track which ones are open, so changes take effect at once.
    /// </summary>
    public enum OpenMode
    {
        ForRead,
        ForWrite,
        ForNotify
    }

    /// <summary>A drawing object's identity: the same value in every API and every database.</summary>
    public partial struct ObjectId : IEquatable<ObjectId>
    {
        private static readonly Dictionary<long, DBObject> s_objects = new Dictionary<long, DBObject>();
        private static long s_next;
        private readonly long m_id;

        public ObjectId(IntPtr value) { m_id = (long)value; }

        public static ObjectId Null => new ObjectId(IntPtr.Zero);
        public bool IsNull => m_id == 0;
        public bool IsValid => Object != null;
        public bool IsErased => Object?.IsErased ?? false;
        public IntPtr OldIdPtr => new IntPtr(m_id);
        public Handle Handle => Object?.Handle ?? new Handle(0);
        public Database Database => Object?.Database;

        internal DBObject Object
        {
            get
            {
                DBObject obj;
                return s_objects.TryGetValue(m_id, out obj) ? obj : null;
            }
        }

        internal static ObjectId Register(DBObject obj)
        {
            ObjectId id = new ObjectId(new IntPtr(++s_next));
            s_objects[id.m_id] = obj;
            return id;
        }

        public bool Equals(ObjectId other) => m_id == other.m_id;
        public override bool Equals(object obj) => obj is ObjectId && Equals((ObjectId)obj);
        public override int GetHashCode() => m_id.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.m_id == b.m_id;
        public static bool operator !=(ObjectId a, ObjectId b) => a.m_id != b.m_id;
        public override string ToString() => "(" + m_id + ")";
    }

    public struct Handle
    {
        public Handle(long value) { Value = value; }

        public long Value { get; }

        public override string ToString() => Value.ToString("X");
    }

    public abstract partial class DBObject : IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        public Handle Handle { get; internal set; }
        public Database Database { get; internal set; }
        public ObjectId OwnerId { get; internal set; }
        public bool IsErased { get; private set; }

        /// <summary>
        /// Erases without checking the open mode; AutoCAD throws eNotOpenForWrite when the object
        /// isn't open for write.
        /// </summary>
        public void Erase()
        {
            IsErased = true;
        }

        public void Dispose()
        {
        }
    }

    public abstract partial class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
    }

    public abstract class Curve : Entity
    {
    }

    public class Line : Curve
    {
        public Line()
        {
        }

        public Line(Point3d pointer1, Point3d pointer2)
        {
            StartPoint = pointer1;
            EndPoint = pointer2;
        }

        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        public double Length => StartPoint.DistanceTo(EndPoint);
    }

    /// <summary>A named record of a symbol table (a block, a layer).</summary>
    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal readonly List<ObjectId> m_records = new List<ObjectId>();

        public ObjectId this[string key]
        {
            get
            {
                ObjectId id = m_records.FirstOrDefault(r => string.Equals(((SymbolTableRecord)r.Object).Name, key, StringComparison.OrdinalIgnoreCase));
                if (id.IsNull)
                    throw new AcRx.Exception(AcRx.ErrorStatus.KeyNotFound, key);
                return id;
            }
        }

        public bool Has(string key) => m_records.Any(r => string.Equals(((SymbolTableRecord)r.Object).Name, key, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// No duplicate-name check here, unlike AutoCAD, which throws eDuplicateRecordName for a
        /// name the table already holds.
        /// </summary>
        public ObjectId Add(SymbolTableRecord value)
        {
            Database.AddObject(value, ObjectId);
            m_records.Add(value.ObjectId);
            return value.ObjectId;
        }

        public IEnumerator GetEnumerator() => m_records.Where(r => !r.IsErased).ToList().GetEnumerator();
    }

    public class BlockTable : SymbolTable
    {
    }

    public class LayerTable : SymbolTable
    {
    }

    public partial class LayerTableRecord : SymbolTableRecord
    {
    }

    public partial class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";

        internal readonly List<ObjectId> m_entities = new List<ObjectId>();

        public ObjectId AppendEntity(Entity entity)
        {
            Database.AddObject(entity, ObjectId);
            m_entities.Add(entity.ObjectId);
            return entity.ObjectId;
        }

        public IEnumerator GetEnumerator() => m_entities.Where(e => !e.IsErased).ToList().GetEnumerator();
    }

    public class Transaction : IDisposable
    {
        private readonly TransactionManager m_manager;

        internal Transaction(TransactionManager manager)
        {
            m_manager = manager;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);

        /// <summary>
        /// The mode is ignored here, so an object opened ForRead can still be changed; AutoCAD
        /// throws when a read-opened object is modified.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            DBObject obj = id.Object;
            if (obj == null)
                throw new AcRx.Exception(AcRx.ErrorStatus.NullObjectId);
            if (obj.IsErased && !openErased)
                throw new AcRx.Exception(AcRx.ErrorStatus.WasErased);
            return obj;
        }

        /// <summary>The object was added to the drawing when it was appended; nothing is left to do.</summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        public void Commit()
        {
        }

        /// <summary>
        /// Does nothing in this stub, so changes made in the transaction stay, unlike AutoCAD,
        /// where Abort undoes them.
        /// </summary>
        public void Abort()
        {
        }

        /// <summary>
        /// Only removes the transaction from the open list; AutoCAD aborts an uncommitted
        /// transaction on Dispose.
        /// </summary>
        public void Dispose()
        {
            m_manager.m_open.Remove(this);
        }
    }

    public partial class TransactionManager : IDisposable
    {
        internal readonly List<Transaction> m_open = new List<Transaction>();

        public Transaction TopTransaction => m_open.LastOrDefault();

        public Transaction StartTransaction()
        {
            Transaction t = new Transaction(this);
            m_open.Add(t);
            return t;
        }

        public void Dispose()
        {
        }
    }

    public partial class Database : IDisposable
    {
        private static readonly Dictionary<string, object> s_defaultSystemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "AUNITS", (short)0 },
            { "AUPREC", (short)4 },
            { "LUNITS", (short)2 },
            { "LUPREC", (short)4 }
        };

        internal readonly List<DBObject> m_objects = new List<DBObject>();
        internal readonly Dictionary<string, object> m_systemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        // Civil ambient settings by "Section.Name" (Direction.Unit), as the drawing file holds them.
        internal readonly Dictionary<string, string> m_settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private long m_handseed = 1;

        internal Database()
        {
            BlockTableId = AddObject(new BlockTable(), ObjectId.Null);
            LayerTableId = AddObject(new LayerTable(), ObjectId.Null);
            ((BlockTable)BlockTableId.Object).Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            ((LayerTable)LayerTableId.Object).Add(new LayerTableRecord { Name = "0" });
        }

        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public TransactionManager TransactionManager { get; } = new TransactionManager();
        public string Filename { get; internal set; } = string.Empty;

        internal BlockTableRecord ModelSpace => (BlockTableRecord)((BlockTable)BlockTableId.Object)[BlockTableRecord.ModelSpace].Object;

        /// <summary>Gives the object its id, and a handle unless the drawing file gave it one.</summary>
        internal ObjectId AddObject(DBObject obj, ObjectId ownerId)
        {
            obj.Database = this;
            obj.OwnerId = ownerId;
            if (obj.Handle.Value == 0)
                obj.Handle = new Handle(m_handseed++);
            else if (m_objects.Any(o => o.Handle.Value == obj.Handle.Value))
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput, "Handle " + obj.Handle + " is used twice");
            else
                m_handseed = Math.Max(m_handseed, obj.Handle.Value + 1);
            obj.ObjectId = ObjectId.Register(obj);
            m_objects.Add(obj);
            return obj.ObjectId;
        }

        internal DBObject GetObject(string handle)
        {
            long value;
            if (!long.TryParse(handle, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                return null;
            return m_objects.FirstOrDefault(o => o.Handle.Value == value && !o.IsErased);
        }

        internal object GetSystemVariable(string name)
        {
            object value;
            if (m_systemVariables.TryGetValue(name, out value) || s_defaultSystemVariables.TryGetValue(name, out value))
                return value;
            throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput, name);
        }

        internal void SetSystemVariable(string name, object value)
        {
            m_systemVariables[name] = value;
        }

        public void Dispose()
        {
        }
    }

    public partial class HostApplicationServices
    {
        public static Database WorkingDatabase => Application.DocumentManager.MdiActiveDocument?.Database;
    }
}
