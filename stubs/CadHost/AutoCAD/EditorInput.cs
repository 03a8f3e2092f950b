// Stand-in for the CAD host's editor (Autodesk.AutoCAD.EditorInput): prompts answered on the host
// program's command line, keywords, and the pickfirst selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using CadHost;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        None,
        Keyword,
        Cancel,
        Error
    }

    public class Keyword
    {
        internal Keyword(string globalName, string localName, string displayName)
        {
            GlobalName = globalName;
            LocalName = localName;
            DisplayName = displayName;
        }

        public string GlobalName { get; }
        public string LocalName { get; }
        public string DisplayName { get; }
    }

    public class KeywordCollection : IEnumerable
    {
        private readonly List<Keyword> m_keywords = new List<Keyword>();

        public string Default { get; set; }
        public int Count => m_keywords.Count;

        public void Add(string globalName) => Add(globalName, globalName, globalName);
        public void Add(string globalName, string localName, string displayName) => m_keywords.Add(new Keyword(globalName, localName, displayName));
        public void Clear() => m_keywords.Clear();

        public IEnumerator GetEnumerator() => m_keywords.GetEnumerator();

        /// <summary>The keyword an answer names: its whole name or a unique beginning, in any case.</summary>
        internal Keyword Find(string answer)
        {
            Keyword exact = m_keywords.FirstOrDefault(k => new[] { k.GlobalName, k.LocalName, k.DisplayName }.Any(n => string.Equals(n, answer, StringComparison.OrdinalIgnoreCase)));
            if (exact != null || answer.Length == 0)
                return exact;
            // An answer matches any unique beginning of a keyword's local name, in any case, so
            // "e" picks "Exit" when no other keyword starts with "e"; AutoCAD instead takes the
            // keyword's capital letters as its shortcut.
            List<Keyword> starts = m_keywords.Where(k => k.LocalName.StartsWith(answer, StringComparison.OrdinalIgnoreCase)).ToList();
            return starts.Count == 1 ? starts[0] : null;
        }
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message)
        {
            Message = message;
        }

        protected PromptOptions(string messageAndKeywords, string globalKeywords)
        {
            SetMessageAndKeywords(messageAndKeywords, globalKeywords);
        }

        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AllowNone { get; set; }
        public bool AppendKeywordsToMessage { get; set; } = true;

        /// <summary>
        /// The message shows its own [A/B] list; the global names, separated by spaces, pair with
        /// its entries in order.
        /// </summary>
        public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
        {
            Message = messageAndKeywords;
            AppendKeywordsToMessage = false;
            Keywords.Clear();
            Match list = Regex.Match(messageAndKeywords, @"\[([^\]]*)\]");
            string[] shown = list.Success ? list.Groups[1].Value.Split('/') : new string[0];
            string[] names = globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < names.Length; i++)
                Keywords.Add(names[i], names[i], i < shown.Length ? shown[i] : names[i]);
        }

        internal virtual string DefaultText => Keywords.Default;

        internal string Prompt
        {
            get
            {
                string text = Message.Trim('\n', ' ', ':');
                if (AppendKeywordsToMessage && Keywords.Count > 0)
                    text += " [" + string.Join("/", Keywords.Cast<Keyword>().Select(k => k.DisplayName)) + "]";
                if (!string.IsNullOrEmpty(DefaultText))
                    text += " <" + DefaultText + ">";
                return text + ": ";
            }
        }
    }

    public partial class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public PromptPointOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords) { }

        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class PromptDoubleOptions : PromptOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        public PromptDoubleOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords) { }

        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
    }

    public class PromptDistanceOptions : PromptOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
        public PromptDistanceOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords) { }

        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class PromptIntegerOptions : PromptOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public PromptIntegerOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords) { }

        public int LowerLimit { get; set; } = int.MinValue;
        public int UpperLimit { get; set; } = int.MaxValue;
    }

    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords) { }
    }

    public partial class PromptSelectionOptions : PromptOptions
    {
        public PromptSelectionOptions() : base("Select objects") { }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult)
        {
            Status = status;
            StringResult = stringResult;
        }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, string stringResult, Point3d value) : base(status, stringResult) { Value = value; }

        public Point3d Value { get; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, string stringResult, double value) : base(status, stringResult) { Value = value; }

        public double Value { get; }
    }

    public class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, string stringResult, int value) : base(status, stringResult) { Value = value; }

        public int Value { get; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value)
        {
            Status = status;
            Value = value;
        }

        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId objectId) { ObjectId = objectId; }

        public ObjectId ObjectId { get; }
    }

    public class SelectionSet : IEnumerable
    {
        private readonly ObjectId[] m_ids;

        private SelectionSet(ObjectId[] ids) { m_ids = ids; }

        public static SelectionSet FromObjectIds(ObjectId[] ids) => new SelectionSet(ids.ToArray());

        public int Count => m_ids.Length;
        public ObjectId[] GetObjectIds() => m_ids.ToArray();
        public IEnumerator GetEnumerator() => m_ids.Select(id => new SelectedObject(id)).GetEnumerator();
    }

    public partial class Editor
    {
        private readonly Document m_document;
        private ObjectId[] m_pickfirst = new ObjectId[0];
        private Point3d m_lastPoint;

        internal Editor(Document document)
        {
            m_document = document;
        }

        public void WriteMessage(string message, params object[] parameter)
        {
            CommandLine.Current.Write(parameter.Length > 0 ? string.Format(message, parameter) : message);
        }

        // Asks until the answer is Enter, Esc, a keyword, or a value that parse accepts; parse
        // returns null for an answer it can't read, after saying why.
        private T Ask<T>(PromptOptions options, Func<string, T> parse, Func<PromptStatus, string, T> result) where T : PromptResult
        {
            while (true)
            {
                string answer = CommandLine.Current.Read(options.Prompt);
                if (answer == null)
                    return result(PromptStatus.Cancel, null);
                if (answer.Length == 0)
                {
                    if (!string.IsNullOrEmpty(options.Keywords.Default))
                        return result(PromptStatus.Keyword, options.Keywords.Default);
                    if (options.AllowNone)
                        return result(PromptStatus.None, null);
                    continue;
                }
                Keyword keyword = options.Keywords.Find(answer);
                if (keyword != null)
                    return result(PromptStatus.Keyword, keyword.GlobalName);
                T value = parse(answer);
                if (value != null)
                    return value;
            }
        }

        public PromptPointResult GetPoint(string message) => GetPoint(new PromptPointOptions(message));

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            return Ask(options, answer =>
            {
                Point3d? point = ParsePoint(answer, options.UseBasePoint ? options.BasePoint : m_lastPoint);
                if (point == null)
                {
                    WriteMessage("\nInvalid point.");
                    return null;
                }
                m_lastPoint = point.Value;
                return new PromptPointResult(PromptStatus.OK, null, point.Value);
            }, (status, text) => new PromptPointResult(status, text, new Point3d()));
        }

        public PromptDoubleResult GetDouble(PromptDoubleOptions options)
        {
            return Ask(options, answer =>
            {
                double value;
                if (!double.TryParse(answer, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    WriteMessage("\nRequires numeric value.");
                else if (value == 0 && !options.AllowZero || value < 0 && !options.AllowNegative)
                    WriteMessage(value < 0 ? "\nValue must be positive." : "\nValue must be nonzero.");
                else
                    return new PromptDoubleResult(PromptStatus.OK, null, value);
                return null;
            }, (status, text) => new PromptDoubleResult(status, text, 0));
        }

        /// <summary>A typed distance, or two points (one after a base point) whose distance it is.</summary>
        public PromptDoubleResult GetDistance(PromptDistanceOptions options)
        {
            return Ask(options, answer =>
            {
                double value;
                if (double.TryParse(answer, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return new PromptDoubleResult(PromptStatus.OK, null, value);
                Point3d? first = ParsePoint(answer, options.UseBasePoint ? options.BasePoint : m_lastPoint);
                if (first == null)
                {
                    WriteMessage("\nRequires numeric distance or two points.");
                    return null;
                }
                if (options.UseBasePoint)
                    return new PromptDoubleResult(PromptStatus.OK, null, options.BasePoint.DistanceTo(first.Value));
                PromptPointResult second = GetPoint(new PromptPointOptions("Specify second point") { BasePoint = first.Value, UseBasePoint = true });
                if (second.Status != PromptStatus.OK)
                    return new PromptDoubleResult(second.Status, null, 0);
                return new PromptDoubleResult(PromptStatus.OK, null, first.Value.DistanceTo(second.Value));
            }, (status, text) => new PromptDoubleResult(status, text, 0));
        }

        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            return Ask(options, answer =>
            {
                int value;
                if (!int.TryParse(answer, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    WriteMessage("\nRequires an integer value.");
                else if (value < options.LowerLimit || value > options.UpperLimit)
                    WriteMessage("\nValue must be between {0} and {1}.", options.LowerLimit, options.UpperLimit);
                else
                    return new PromptIntegerResult(PromptStatus.OK, null, value);
                return null;
            }, (status, text) => new PromptIntegerResult(status, text, 0));
        }

        /// <summary>A keyword asked for is the answer's value: its status is OK.</summary>
        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            return Ask(options, answer =>
            {
                WriteMessage("\nInvalid option keyword.");
                return (PromptResult)null;
            }, (status, text) => new PromptResult(status == PromptStatus.Keyword ? PromptStatus.OK : status, text));
        }

        /// <summary>The objects whose handles the answer lists, or ALL of them.</summary>
        public PromptSelectionResult GetSelection() => GetSelection(new PromptSelectionOptions());

        /// <summary>Every entity of the drawing's model space.</summary>
        public PromptSelectionResult SelectAll()
        {
            ObjectId[] ids = m_document.Database.m_objects.OfType<Entity>().Where(e => !e.IsErased && e.OwnerId == m_document.Database.ModelSpace.ObjectId).Select(e => e.ObjectId).ToArray();
            return new PromptSelectionResult(ids.Length > 0 ? PromptStatus.OK : PromptStatus.Error, SelectionSet.FromObjectIds(ids));
        }

        /// <summary>The pickfirst selection: what was selected before the command started.</summary>
        public PromptSelectionResult SelectImplied()
        {
            // This stub always returns the stored pickfirst set, whatever flags the running
            // command has; AutoCAD gives the pickfirst set here only to a command registered with
            // CommandFlags.UsePickSet.
            ObjectId[] ids = m_pickfirst.Where(id => id.IsValid && !id.IsErased).ToArray();
            return new PromptSelectionResult(ids.Length > 0 ? PromptStatus.OK : PromptStatus.Error, SelectionSet.FromObjectIds(ids));
        }

        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            m_pickfirst = selectedObjects.ToArray();
        }

        /// <summary>
        /// x,y[,z]; @dx,dy[,dz] or @distance&lt;angle from the base point; the angle in any of the
        /// formats Converter.AngleToString writes.
        /// </summary>
        internal static Point3d? ParsePoint(string text, Point3d basePoint)
        {
            bool relative = text.StartsWith("@");
            string body = relative ? text.Substring(1) : text;
            Point3d origin = relative ? basePoint : new Point3d(0, 0, 0);
            if (relative && body.Length == 0)
                return basePoint;
            string[] polar = body.Split('<');
            double distance, angle;
            if (polar.Length == 2)
            {
                if (!double.TryParse(polar[0], NumberStyles.Float, CultureInfo.InvariantCulture, out distance) || !Converter.TryParseAngle(polar[1], out angle))
                    return null;
                return new Point3d(origin.X + distance * Math.Cos(angle), origin.Y + distance * Math.Sin(angle), origin.Z);
            }
            string[] parts = body.Split(',');
            double[] values = new double[3];
            if (parts.Length < 2 || parts.Length > 3)
                return null;
            for (int i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                    return null;
            }
            // Coordinates are taken as world coordinates and read only with invariant decimals;
            // AutoCAD reads typed points in the current UCS and the current units.
            return new Point3d(origin.X + values[0], origin.Y + values[1], (parts.Length == 3 ? values[2] : 0) + (relative ? origin.Z : 0));
        }
    }
}
