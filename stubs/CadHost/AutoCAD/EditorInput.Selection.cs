// Stand-in for the CAD host's selection (Autodesk.AutoCAD.EditorInput): objects picked by handle
// on the host program's command line, selection filters by DXF name, the objects of a crossing
// window, text prompts, and the document lock modes the selections take.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CadHost;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum DxfCode
    {
        Operator = -4,
        Start = 0
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }
    }

    /// <summary>The DXF name of a class of drawing objects, where it isn't the class name in capitals.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class DxfNameAttribute : Attribute
    {
        public DxfNameAttribute(string name) { Name = name; }

        public string Name { get; }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public enum DocumentLockMode
    {
        ProtectedAutoWrite
    }

    public partial class Document
    {
        public DocumentLock LockDocument(DocumentLockMode lockMode, string globalCommandName, string localCommandName, bool promptIfFails) => new DocumentLock();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// DXF names (code 0, a name or a comma-separated list of names), and &lt;or ... or&gt; and
    /// &lt;and ... and&gt; groups (code -4); the values side by side must all hold.
    /// </summary>
    public class SelectionFilter
    {
        private readonly TypedValue[] m_values;

        public SelectionFilter(TypedValue[] value)
        {
            m_values = value;
        }

        internal bool Matches(Entity entity)
        {
            int i = 0;
            return Group(entity, ref i, false);
        }

        private bool Group(Entity entity, ref int i, bool or)
        {
            bool result = !or;
            while (i < m_values.Length)
            {
                TypedValue value = m_values[i++];
                bool term;
                if (value.TypeCode == (short)DxfCode.Operator)
                {
                    string op = ((string)value.Value).ToLowerInvariant();
                    if (op.EndsWith(">"))
                        return result;
                    term = Group(entity, ref i, op == "<or");
                }
                else if (value.TypeCode == (short)DxfCode.Start)
                    term = ((string)value.Value).Split(',').Any(n => string.Equals(n.Trim(), entity.ObjectId.ObjectClass.DxfName, StringComparison.OrdinalIgnoreCase));
                else
                    throw new ArgumentException("The stand-in filters by DXF name only, not by code " + value.TypeCode);
                result = or ? result || term : result && term;
            }
            return result;
        }
    }

    public partial class PromptSelectionOptions
    {
        public string MessageForAdding
        {
            get { return Message; }
            set { Message = value; }
        }

        /// <summary>Only the first object picked is taken.</summary>
        public bool SingleOnly { get; set; }
    }

    public partial class PromptPointOptions
    {
        /// <summary>A rubber band from the base point while picking; display only.</summary>
        public bool UseDashedLine { get; set; }
    }

    public class PromptEntityOptions : PromptOptions
    {
        private readonly List<Tuple<Type, bool>> m_allowed = new List<Tuple<Type, bool>>();
        private string m_rejectMessage;

        public PromptEntityOptions(string message) : base(message) { }

        public void SetRejectMessage(string message) => m_rejectMessage = message;

        public void AddAllowedClass(Type type, bool exactMatch) => m_allowed.Add(Tuple.Create(type, exactMatch));

        /// <summary>Says the reject message when the classes allowed leave out the entity's.</summary>
        internal bool Allows(Entity entity, Editor ed)
        {
            if (m_allowed.Count == 0 || m_allowed.Any(a => a.Item2 ? entity.GetType() == a.Item1 : a.Item1.IsInstanceOfType(entity)))
                return true;
            ed.WriteMessage(m_rejectMessage ?? "\nInvalid selection.");
            return false;
        }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, string stringResult, ObjectId objectId) : base(status, stringResult) { ObjectId = objectId; }

        public ObjectId ObjectId { get; }
    }

    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }

        /// <summary>Without it the answer ends at its first space.</summary>
        public bool AllowSpaces { get; set; }
    }

    public partial class Editor
    {
        /// <summary>The objects whose handles the answer lists, or ALL of them.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            while (true)
            {
                string answer = CommandLine.Current.Read(options.Prompt);
                if (answer == null)
                    return new PromptSelectionResult(PromptStatus.Cancel, null);
                if (answer.Length == 0)
                    return new PromptSelectionResult(PromptStatus.Error, null);
                if (string.Equals(answer, "ALL", StringComparison.OrdinalIgnoreCase))
                    return SelectAll();
                List<Entity> picked = answer.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(h => m_document.Database.GetObject(h) as Entity).ToList();
                if (picked.Count > 0 && picked.All(e => e != null))
                    return new PromptSelectionResult(PromptStatus.OK, SelectionSet.FromObjectIds(picked.Take(options.SingleOnly ? 1 : picked.Count).Select(e => e.ObjectId).ToArray()));
                WriteMessage("\n*Invalid selection*");
            }
        }

        /// <summary>Every entity of the drawing's model space that passes the filter.</summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Filtered(SelectAll(), filter, e => true);

        /// <summary>The entities that pass the filter and lie in the window or cross it (their points' extents meet it).</summary>
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
        {
            return Filtered(SelectAll(), filter, e =>
            {
                Point3d[] points = e.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.PropertyType == typeof(Point3d))
                    .Select(p => (Point3d)p.GetValue(e)).ToArray();
                return points.Length > 0 && points.Min(p => p.X) <= Math.Max(pt1.X, pt2.X) && points.Max(p => p.X) >= Math.Min(pt1.X, pt2.X)
                    && points.Min(p => p.Y) <= Math.Max(pt1.Y, pt2.Y) && points.Max(p => p.Y) >= Math.Min(pt1.Y, pt2.Y);
            });
        }

        private static PromptSelectionResult Filtered(PromptSelectionResult all, SelectionFilter filter, Func<Entity, bool> where)
        {
            ObjectId[] ids = all.Value.GetObjectIds().Where(id => filter.Matches((Entity)id.Object) && where((Entity)id.Object)).ToArray();
            return new PromptSelectionResult(ids.Length > 0 ? PromptStatus.OK : PromptStatus.Error, ids.Length > 0 ? SelectionSet.FromObjectIds(ids) : null);
        }

        /// <summary>An entity picked by its handle, of a class the options allow.</summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            return Ask(options, answer =>
            {
                Entity entity = m_document.Database.GetObject(answer) as Entity;
                if (entity == null)
                    WriteMessage("\nNothing selected.");
                else if (options.Allows(entity, this))
                    return new PromptEntityResult(PromptStatus.OK, null, entity.ObjectId);
                return null;
            }, (status, text) => new PromptEntityResult(status, text, ObjectId.Null));
        }

        /// <summary>The line typed; Enter gives an empty text.</summary>
        public PromptResult GetString(PromptStringOptions options)
        {
            string answer = CommandLine.Current.Read(options.Prompt);
            if (answer == null)
                return new PromptResult(PromptStatus.Cancel, null);
            return new PromptResult(PromptStatus.OK, options.AllowSpaces ? answer : answer.Split(' ')[0]);
        }
    }
}
