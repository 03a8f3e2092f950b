// Stand-in for the civil host's COGO points and point groups (Autodesk.Civil.DatabaseServices):
// numbered points of the drawing with their coordinates, descriptions, geographic and grid values
// and user-defined property values; point groups whose IncludeNumbers query names their points;
// and the drawing's user-defined property classifications. The automation API
// (Interop/Points.cs) shows the same objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    [DxfName("AECC_COGO_POINT")]
    public partial class CogoPoint : Entity
    {
        /// <summary>The elevation of a point that has none.</summary>
        internal const double NullElevation = -1E+20;

        private string m_fullDescription;

        public uint PointNumber { get; set; }
        public string PointName { get; set; } = string.Empty;
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double Elevation { get; set; } = NullElevation;
        public string RawDescription { get; set; } = string.Empty;

        /// <summary>The raw description unless the drawing gives the full one.</summary>
        public string FullDescription
        {
            get { return m_fullDescription ?? RawDescription; }
            set { m_fullDescription = value; }
        }

        /// <summary>Degrees; NaN where the point holds none.</summary>
        public double Latitude { get; set; } = double.NaN;
        public double Longitude { get; set; } = double.NaN;
        public double GridEasting { get; set; } = double.NaN;
        public double GridNorthing { get; set; } = double.NaN;

        /// <summary>The values of user-defined properties: Name=Value, separated by semicolons.</summary>
        public string UserDefinedProperties { get; set; } = string.Empty;

        public Point3d Location => new Point3d(Easting, Northing, Elevation);

        internal Dictionary<string, string> UserDefinedPropertyValues =>
            UserDefinedProperties.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0].Trim(), p => p.Length > 1 ? p[1].Trim() : string.Empty);

        /// <summary>The drawing's points in the order they were made.</summary>
        internal static IEnumerable<CogoPoint> All(Database db) => db.m_objects.OfType<CogoPoint>().Where(p => !p.IsErased);
    }

    /// <summary>
    /// A group of points: the points whose numbers its IncludeNumbers query lists (numbers and
    /// ranges, "1-10,12"); the all-points group has every point.
    /// </summary>
    public partial class PointGroup : DBObject
    {
        internal const string AllPoints = "_All Points";

        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string IncludeNumbers { get; set; } = string.Empty;

        /// <summary>Whether the group's points show the values of every classification's properties.</summary>
        public bool ApplyUserDefinedProperties { get; set; }

        internal bool Contains(uint number)
        {
            if (Name == AllPoints)
                return true;
            foreach (string part in IncludeNumbers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] range = part.Split('-');
                uint first = uint.Parse(range[0].Trim(), CultureInfo.InvariantCulture);
                uint last = range.Length > 1 ? uint.Parse(range[1].Trim(), CultureInfo.InvariantCulture) : first;
                if (number >= first && number <= last)
                    return true;
            }
            return false;
        }

        /// <summary>The drawing's groups in the order they were made, the all-points group last; the host makes that one if the drawing has none.</summary>
        internal static List<PointGroup> All(Database db)
        {
            List<PointGroup> groups = db.m_objects.OfType<PointGroup>().Where(g => !g.IsErased).ToList();
            if (!groups.Any(g => g.Name == AllPoints))
            {
                PointGroup all = new PointGroup { Name = AllPoints };
                db.AddObject(all, ObjectId.Null);
                groups.Add(all);
            }
            return groups.OrderBy(g => g.Name == AllPoints).ToList();
        }
    }

    /// <summary>A classification of the points' user-defined properties: the names of its properties, separated by commas.</summary>
    public class UserDefinedPropertyClassification : DBObject
    {
        public string Name { get; set; } = string.Empty;
        public string Properties { get; set; } = string.Empty;

        internal IEnumerable<string> PropertyNames => Properties.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0);
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection GetAllPointIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            foreach (CogoPoint point in CogoPoint.All(m_database))
                ids.Add(point.ObjectId);
            return ids;
        }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class CogoPoint
    {
        /// <summary>The first of the drawing's groups that holds the point; the all-points group comes last.</summary>
        public ObjectId PrimaryPointGroupId => PointGroup.All(Database).First(g => g.Contains(PointNumber)).ObjectId;
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection CogoPoints => GetAllPointIds();
    }
}
