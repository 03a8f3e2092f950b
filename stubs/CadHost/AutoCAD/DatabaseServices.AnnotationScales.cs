// Stand-in for the CAD host's annotation scales (Autodesk.AutoCAD.DatabaseServices): the scales
// are objects of the drawing, and the current one is named by its CANNOSCALE system variable.
using System;
using System.Collections;
using System.Linq;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class ObjectContext : DBObject
    {
        public string Name { get; set; }
    }

    public class AnnotationScale : ObjectContext
    {
        public double PaperUnits { get; set; }
        public double DrawingUnits { get; set; }
    }

    public class ObjectContextManager
    {
        private readonly Database m_database;

        internal ObjectContextManager(Database database)
        {
            m_database = database;
        }

        /// <summary>The drawing's annotation scales (ACDB_ANNOTATIONSCALES); the stand-in has no other contexts.</summary>
        public ObjectContextCollection GetContextCollection(string collectionName) =>
            collectionName == "ACDB_ANNOTATIONSCALES" ? new ObjectContextCollection(m_database) : null;
    }

    public class ObjectContextCollection : IEnumerable
    {
        private readonly Database m_database;

        internal ObjectContextCollection(Database database)
        {
            m_database = database;
        }

        public void AddContext(ObjectContext context)
        {
            if (this.Cast<ObjectContext>().Any(c => c.Name == context.Name))
                throw new AcRx.Exception(AcRx.ErrorStatus.InvalidInput, context.Name);
            m_database.AddObject(context, ObjectId.Null);
        }

        public void RemoveContext(string contextName) => this.Cast<ObjectContext>().First(c => c.Name == contextName).Erase();

        public IEnumerator GetEnumerator() => m_database.m_objects.OfType<ObjectContext>().Where(c => !c.IsErased).ToList().GetEnumerator();
    }

    public partial class Database
    {
        public ObjectContextManager ObjectContextManager => new ObjectContextManager(this);

        /// <summary>The scale CANNOSCALE names; 1:1 when the drawing holds no scale of that name.</summary>
        public AnnotationScale Cannoscale
        {
            get
            {
                string name = Convert.ToString(SystemVariable("CANNOSCALE", "1:1"));
                return m_objects.OfType<AnnotationScale>().FirstOrDefault(s => !s.IsErased && s.Name == name) ??
                    new AnnotationScale { Name = "1:1", PaperUnits = 1, DrawingUnits = 1 };
            }
            set { SetSystemVariable("CANNOSCALE", value.Name); }
        }
    }
}
