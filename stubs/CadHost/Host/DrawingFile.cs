// Stand-in for the CAD host's drawing file: the stand-in's own plain XML (README.md beside this
// file describes it). One element per object, named after its class, with its properties as
// attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace CadHost
{
    /// <summary>An object whose parts the drawing file holds as child elements of its element.</summary>
    internal interface IDrawingFileChildren
    {
        void Read(XElement element);
        IEnumerable<XElement> Write();
    }

    public static class DrawingFile
    {
        // Element names that differ from their class's name.
        private static readonly Dictionary<string, Type> s_aliases = new Dictionary<string, Type> { { "Layer", typeof(LayerTableRecord) }, { "Block", typeof(BlockTableRecord) } };

        public static Database Read(string fileName) => Read(fileName, new Database());

        /// <summary>Reads the drawing file into the database.</summary>
        internal static Database Read(string fileName, Database db)
        {
            XElement root = XDocument.Load(fileName).Root;
            db.Filename = db.OriginalFileName = Path.GetFullPath(fileName);
            db.SetSystemVariable("DWGTITLED", (short)1);
            foreach (XElement element in root.Elements())
            {
                string name = element.Name.LocalName;
                if (name == "SystemVariables")
                {
                    foreach (XAttribute a in element.Attributes())
                    {
                        short number;
                        db.SetSystemVariable(a.Name.LocalName, short.TryParse(a.Value, out number) ? (object)number : a.Value);
                    }
                }
                else if (name == "AmbientSettings")
                {
                    foreach (XElement section in element.Elements())
                    {
                        foreach (XAttribute a in section.Attributes())
                            db.m_settings[section.Name.LocalName + "." + a.Name.LocalName] = a.Value;
                    }
                }
                else
                {
                    AddObject(db, element, db.ModelSpace);
                }
            }
            return db;
        }

        private static void AddObject(Database db, XElement element, BlockTableRecord space)
        {
            string name = element.Name.LocalName;
            Type type;
            if (!s_aliases.TryGetValue(name, out type))
                type = typeof(DBObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(DBObject).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null)
                throw new FormatException("The drawing holds no kind of object called " + name);
            DBObject obj = (DBObject)Activator.CreateInstance(type, true);
            foreach (XAttribute a in element.Attributes())
            {
                if (a.Name.LocalName == "Handle")
                {
                    obj.Handle = new Handle(long.Parse(a.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    continue;
                }
                PropertyInfo property = Persisted(type).FirstOrDefault(p => p.Name == a.Name.LocalName);
                if (property == null)
                    throw new FormatException(name + " has no property " + a.Name.LocalName);
                property.SetValue(obj, Parse(a.Value, property.PropertyType, db));
            }
            // Its children may name objects earlier in the file by handle.
            obj.Database = db;
            (obj as IDrawingFileChildren)?.Read(element);
            if (obj is Entity)
                space.AppendEntity((Entity)obj);
            else if (obj is LayerTableRecord)
                ((LayerTable)db.LayerTableId.Object).Add((LayerTableRecord)obj);
            else if (obj is BlockTableRecord)
            {
                ((BlockTable)db.BlockTableId.Object).Add((BlockTableRecord)obj);
                foreach (XElement child in element.Elements())
                    AddObject(db, child, (BlockTableRecord)obj);
            }
            else
                db.AddObject(obj, ObjectId.Null);
        }

        public static void Write(Database db, string fileName, string version = null)
        {
            XElement root = new XElement("Drawing", version == null ? null : new XAttribute("Version", version),
                new XElement("SystemVariables", db.m_systemVariables.Where(v => v.Key != "DWGTITLED").Select(v => new XAttribute(v.Key, v.Value))),
                new XElement("AmbientSettings", db.m_settings.GroupBy(s => s.Key.Split('.')[0])
                    .Select(g => new XElement(g.Key, g.Select(s => new XAttribute(s.Key.Split('.')[1], s.Value))))));
            // Entities of a block are written inside its element.
            foreach (DBObject obj in db.m_objects.Where(o => !o.IsErased && !(o is SymbolTable) && o != db.ModelSpace && !(o is Entity && o.OwnerId != db.ModelSpace.ObjectId)))
            {
                if (!(obj is LayerTableRecord && ((LayerTableRecord)obj).Name == "0"))
                    root.Add(ToXml(obj));
            }
            new XDocument(root).Save(fileName);
        }

        /// <summary>The element that stands for the object in the drawing file; an id that names no object is left out.</summary>
        public static XElement ToXml(DBObject obj)
        {
            Type type = obj.GetType();
            string name = s_aliases.FirstOrDefault(a => a.Value == type).Key ?? type.Name;
            return new XElement(name, new XAttribute("Handle", obj.Handle.ToString()),
                Persisted(type).Where(p => !ObjectId.Null.Equals(p.GetValue(obj))).Select(p => new XAttribute(p.Name, Format(p.GetValue(obj)))),
                (obj as BlockTableRecord)?.Cast<ObjectId>().Select(id => ToXml(id.Object)),
                (obj as IDrawingFileChildren)?.Write());
        }

        // The public properties that can be set: the ones the file holds.
        private static IEnumerable<PropertyInfo> Persisted(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
        }

        internal static object Parse(string text, Type type, Database db)
        {
            if (type == typeof(string))
                return text;
            // An object is named by its handle; it stands earlier in the file.
            if (type == typeof(ObjectId))
            {
                DBObject target = db.GetObject(text);
                if (target == null)
                    throw new FormatException("No object before this one has the handle " + text);
                return target.ObjectId;
            }
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            if (type == typeof(Point3d) || type == typeof(Point2d))
            {
                double[] c = text.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                return type == typeof(Point2d) ? (object)new Point2d(c[0], c[1]) : new Point3d(c[0], c[1], c.Length > 2 ? c[2] : 0);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static string Format(object value)
        {
            if (value is ObjectId)
                return ((ObjectId)value).Handle.ToString();
            if (value is Point3d)
            {
                Point3d p = (Point3d)value;
                return string.Join(",", new[] { p.X, p.Y, p.Z }.Select(c => c.ToString("R", CultureInfo.InvariantCulture)));
            }
            if (value is Point2d)
            {
                Point2d p = (Point2d)value;
                return string.Join(",", new[] { p.X, p.Y }.Select(c => c.ToString("R", CultureInfo.InvariantCulture)));
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
