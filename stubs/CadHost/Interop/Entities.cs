// Stand-in for the CAD host's automation API of entities (Autodesk.AutoCAD.Interop): entities as
// wrappers of the drawing's managed entities, 3D polylines added to model space, and named
// selection sets that select by DXF name; they act on the active document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop.Common;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Autodesk.AutoCAD.Interop.Common
{
    public partial class AcadEntity
    {
        internal readonly Entity m_entity;

        internal AcadEntity(Entity entity)
        {
            m_entity = entity;
        }
    }

    public class Acad3DPolyline : AcadEntity
    {
        internal Acad3DPolyline(Polyline3d polyline) : base(polyline)
        {
        }
    }

    public partial class AcadModelSpace
    {
        /// <summary>A 3D polyline through the vertices, given as x, y, z one after the other.</summary>
        public Acad3DPolyline Add3DPoly(object PointsArray)
        {
            double[] c = (double[])PointsArray;
            Polyline3d polyline = new Polyline3d
            {
                Vertices = string.Join(" ", Enumerable.Range(0, c.Length / 3).Select(i => string.Join(",", c.Skip(3 * i).Take(3).Select(v => v.ToString("R", CultureInfo.InvariantCulture)))))
            };
            Core.Application.DocumentManager.MdiActiveDocument.Database.ModelSpace.AppendEntity(polyline);
            return new Acad3DPolyline(polyline);
        }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadSelectionSets
    {
        private readonly Dictionary<string, AcadSelectionSet> m_sets = new Dictionary<string, AcadSelectionSet>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The selection set of that name; there is none, an error.</summary>
        public AcadSelectionSet Item(object Index) => m_sets[(string)Index];

        public AcadSelectionSet Add(string Name)
        {
            AcadSelectionSet set = new AcadSelectionSet();
            m_sets.Add(Name, set);
            return set;
        }
    }

    public class AcadSelectionSet : IAcadSelectionSet
    {
        private readonly List<AcadEntity> m_entities = new List<AcadEntity>();

        internal AcadSelectionSet()
        {
        }

        public AcadEntity Item(object Index) => m_entities[Convert.ToInt32(Index)];

        public IEnumerator GetEnumerator() => m_entities.ToList().GetEnumerator();

        public void Clear() => m_entities.Clear();

        /// <summary>Adds every entity that passes the filter, its DXF codes and values side by side; only selecting all is known.</summary>
        public void Select(AcSelect Mode, object Point1, object Point2, object FilterType, object FilterData)
        {
            if (Mode != AcSelect.acSelectionSetAll)
                throw new ArgumentException("The stand-in selects all objects only");
            short[] types = (short[])FilterType;
            object[] data = (object[])FilterData;
            PromptSelectionResult result = Core.Application.DocumentManager.MdiActiveDocument.Editor
                .SelectAll(new SelectionFilter(types.Select((t, i) => new TypedValue(t, data[i])).ToArray()));
            if (result.Value != null)
                m_entities.AddRange(result.Value.GetObjectIds().Select(id => new AcadEntity((Entity)id.Object)));
        }
    }
}
