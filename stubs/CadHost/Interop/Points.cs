// Stand-in for the civil host's automation API of COGO points (Autodesk.AECC.Interop.Land): the
// drawing's points and point groups and the points' user-defined property classifications, as
// wrappers of the same drawing objects the managed API shows (Civil/CogoPoints.cs).
using System;
using System.Collections;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.DatabaseServices;
using Database = Autodesk.AutoCAD.DatabaseServices.Database;

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccPoints Points { get; }
        AeccPointGroups PointGroups { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocument
    {
        public AeccPoints Points => new AeccPoints(Document.Database);
        public AeccPointGroups PointGroups => new AeccPointGroups(Document.Database);
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccDatabase
    {
        AeccUserDefinedPropertyClassifications PointUserDefinedPropertyClassifications { get; }
    }

    public partial class AeccDatabase
    {
        public AeccUserDefinedPropertyClassifications PointUserDefinedPropertyClassifications => new AeccUserDefinedPropertyClassifications(m_database);
    }

    public enum AeccUDPClassificationApplyWay
    {
        aeccUDPClassificationApplyNone,
        aeccUDPClassificationApplyAll
    }

    public partial class AeccPoints : IEnumerable
    {
        private readonly Database m_database;

        internal AeccPoints(Database database)
        {
            m_database = database;
        }

        public int Count => CogoPoint.All(m_database).Count();

        /// <summary>The point of that number; there is none, an error.</summary>
        public AeccPoint Find(int Number)
        {
            CogoPoint point = CogoPoint.All(m_database).FirstOrDefault(p => p.PointNumber == Number);
            if (point == null)
                throw new ArgumentException("No point is numbered " + Number);
            return new AeccPoint(point);
        }

        /// <summary>A new point at the location (x, y, z), numbered one above the highest number.</summary>
        public AeccPoint Add(object Location)
        {
            double[] xyz = (double[])Location;
            CogoPoint point = new CogoPoint
            {
                PointNumber = CogoPoint.All(m_database).Select(p => p.PointNumber).DefaultIfEmpty(0u).Max() + 1,
                Easting = xyz[0],
                Northing = xyz[1],
                Elevation = xyz[2]
            };
            m_database.ModelSpace.AppendEntity(point);
            return new AeccPoint(point);
        }

        public IEnumerator GetEnumerator() => CogoPoint.All(m_database).Select(p => new AeccPoint(p)).ToList().GetEnumerator();
    }

    public partial class AeccPoint
    {
        private readonly CogoPoint m_point;

        internal AeccPoint(CogoPoint point)
        {
            m_point = point;
        }

        public long ObjectID => (long)m_point.ObjectId.OldIdPtr;
        public int Number => (int)m_point.PointNumber;
        public string Name => m_point.PointName;
        public double Easting => m_point.Easting;
        public double Northing => m_point.Northing;
        public double Elevation => m_point.Elevation;
        public string RawDescription => m_point.RawDescription;
        public string FullDescription => m_point.FullDescription;
        public string Description => m_point.FullDescription;

        /// <summary>Radians; an error where the point holds no geographic or grid values.</summary>
        public double Latitude => Held(m_point.Latitude) * Math.PI / 180;
        public double Longitude => Held(m_point.Longitude) * Math.PI / 180;
        public double GridEasting => Held(m_point.GridEasting);
        public double GridNorthing => Held(m_point.GridNorthing);

        /// <summary>
        /// The value of the property, where a group that holds the point applies the
        /// classifications and the point has a value; an error otherwise.
        /// </summary>
        public object GetUserDefinedPropertyValue(string Name)
        {
            string value;
            if (!PointGroup.All(m_point.Database).Any(g => g.ApplyUserDefinedProperties && g.Contains(m_point.PointNumber))
                || !m_point.UserDefinedPropertyValues.TryGetValue(Name, out value))
                throw new InvalidOperationException("Point " + m_point.PointNumber + " shows no value of " + Name);
            return value;
        }

        private static double Held(double value)
        {
            if (double.IsNaN(value))
                throw new InvalidOperationException("The point has no such value");
            return value;
        }
    }

    public partial class AeccPointGroups : IEnumerable
    {
        private readonly Database m_database;

        internal AeccPointGroups(Database database)
        {
            m_database = database;
        }

        public AeccPointGroup Item(object Index) => new AeccPointGroup(PointGroup.All(m_database).First(g => g.Name == (string)Index));

        public IEnumerator GetEnumerator() => PointGroup.All(m_database).Select(g => new AeccPointGroup(g)).ToList().GetEnumerator();
    }

    public partial class AeccPointGroup
    {
        private readonly PointGroup m_group;

        internal AeccPointGroup(PointGroup group)
        {
            m_group = group;
        }

        public string Name => m_group.Name;
        public string Description => m_group.Description;

        /// <summary>The numbers of the group's points, in order (an int[]).</summary>
        public object Points => CogoPoint.All(m_group.Database).Select(p => p.PointNumber).Where(m_group.Contains).OrderBy(n => n).Select(n => (int)n).ToArray();

        public bool ContainsPoint(int PointNumber) => CogoPoint.All(m_group.Database).Any(p => p.PointNumber == PointNumber) && m_group.Contains((uint)PointNumber);

        /// <summary>The group applies all classifications or none; no single one.</summary>
        public IAeccUserDefinedPropertyClassification GetUserDefinedPropertyClassification(out AeccUDPClassificationApplyWay pApplyWay)
        {
            pApplyWay = m_group.ApplyUserDefinedProperties ? AeccUDPClassificationApplyWay.aeccUDPClassificationApplyAll : AeccUDPClassificationApplyWay.aeccUDPClassificationApplyNone;
            return null;
        }

        public void SetUserDefinedPropertyClassification(AeccUDPClassificationApplyWay ApplyWay, IAeccUserDefinedPropertyClassification pClassification)
        {
            // The classification argument is ignored in this stub, so a group can apply all
            // classifications or none. In the host, a group can also apply one named
            // classification.
            m_group.ApplyUserDefinedProperties = ApplyWay == AeccUDPClassificationApplyWay.aeccUDPClassificationApplyAll;
        }
    }

    public partial interface IAeccUserDefinedPropertyClassification
    {
        string Name { get; }
        bool IsPointClassification { get; }
        AeccUserDefinedProperties UserDefinedProperties { get; }
    }

    public partial interface IAeccUserDefinedProperty
    {
        string Name { get; }
    }

    public partial class AeccUserDefinedPropertyClassifications : IEnumerable
    {
        private readonly Database m_database;

        internal AeccUserDefinedPropertyClassifications(Database database)
        {
            m_database = database;
        }

        private IEnumerable Classifications => m_database.m_objects.OfType<UserDefinedPropertyClassification>().Where(c => !c.IsErased)
            .Select(c => new AeccUserDefinedPropertyClassification(c));

        public AeccUserDefinedPropertyClassification Item(object Index) => Classifications.Cast<AeccUserDefinedPropertyClassification>().First(c => c.Name == (string)Index);

        public IEnumerator GetEnumerator() => Classifications.GetEnumerator();
    }

    /// <summary>The drawing's classifications are all the points'.</summary>
    public class AeccUserDefinedPropertyClassification : IAeccUserDefinedPropertyClassification
    {
        private readonly UserDefinedPropertyClassification m_classification;

        internal AeccUserDefinedPropertyClassification(UserDefinedPropertyClassification classification)
        {
            m_classification = classification;
        }

        public string Name => m_classification.Name;
        public bool IsPointClassification => true;
        public AeccUserDefinedProperties UserDefinedProperties => new AeccUserDefinedProperties(m_classification);
    }

    public class AeccUserDefinedProperties : IEnumerable
    {
        private readonly UserDefinedPropertyClassification m_classification;

        internal AeccUserDefinedProperties(UserDefinedPropertyClassification classification)
        {
            m_classification = classification;
        }

        public IEnumerator GetEnumerator() => m_classification.PropertyNames.Select(n => new AeccUserDefinedProperty(n, m_classification)).ToList().GetEnumerator();
    }

    public class AeccUserDefinedProperty : IAeccUserDefinedProperty
    {
        internal AeccUserDefinedProperty(string name, UserDefinedPropertyClassification classification)
        {
            Name = name;
            Classification = new AeccUserDefinedPropertyClassification(classification);
        }

        public string Name { get; }
        public IAeccUserDefinedPropertyClassification Classification { get; }
    }
}
