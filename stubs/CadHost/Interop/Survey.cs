// Stand-in for the civil host's survey automation API (Autodesk.AECC.Interop.Survey): survey
// databases read from disk. The drawing names a working folder; each folder in it that holds a
// project.xml is one survey project (stubs/CadHost/README.md describes the file). Coordinates are
// kept in metres, as the project's settings convert them for display. With them, the document's
// settings and the drawing's units (unit zone), by which figure coordinates are scaled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Survey;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.DatabaseServices;
using Database = Autodesk.AutoCAD.DatabaseServices.Database;

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocument
    {
        private AeccSurveyProjects m_projects;

        public AeccSurveyProjects Projects => m_projects ?? (m_projects = new AeccSurveyProjects(Document.Database));

        /// <summary>The open survey project, or null when none is open.</summary>
        public AeccSurveyProject CurrentProject => Projects.Current;

        public AeccSettingsRoot Settings => CivilDatabase.Settings;
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public partial class AcadDatabase
    {
        internal AcadDatabase(Database database)
        {
            Database = database;
        }

        internal Database Database { get; }
    }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccSettingsRoot Settings { get; }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public enum AeccDrawingUnitType
    {
        aeccDrawingUnitFeet,
        aeccDrawingUnitMeters
    }

    public enum AeccFootToMeterConversionFlag
    {
        aeccUseInternationalFoot,
        aeccUseUsSurveyFoot
    }

    /// <summary>The drawing's units, kept by the drawing under UnitZone.</summary>
    public class AeccSettingsUnitZone
    {
        private readonly Database m_database;

        internal AeccSettingsUnitZone(Database database)
        {
            m_database = database;
        }

        public AeccDrawingUnitType DrawingUnits => new AeccSettingsProperty<AeccDrawingUnitType>(m_database, "UnitZone.DrawingUnits", "Feet").Value;

        public AeccFootToMeterConversionFlag FootToMeterConversionFlag =>
            new AeccSettingsProperty<AeccFootToMeterConversionFlag>(m_database, "UnitZone.FootToMeterConversionFlag", "UseInternationalFoot").Value;
    }

    public partial class AeccSettingsFeature
    {
        public AeccSettingsUnitZone UnitZoneSettings { get; internal set; }
    }
}

namespace Autodesk.AECC.Interop.Survey
{
    /// <summary>The survey projects of the drawing's working folder.</summary>
    public partial class AeccSurveyProjects : IEnumerable
    {
        internal const string ProjectFile = "project.xml";
        private readonly Database m_database;

        internal AeccSurveyProjects(Database database)
        {
            m_database = database;
        }

        private AeccSurveyProject[] List
        {
            get
            {
                string folder = GetWorkingFolder();
                if (!Directory.Exists(folder))
                    return new AeccSurveyProject[0];
                return Directory.GetDirectories(folder).Where(d => File.Exists(Path.Combine(d, ProjectFile)))
                    .OrderBy(d => d, StringComparer.Ordinal).Select(d => new AeccSurveyProject(this, d)).ToArray();
            }
        }

        public int Count => List.Length;

        public AeccSurveyProject this[int index] => List[index];

        public IEnumerator GetEnumerator() => List.GetEnumerator();

        public AeccSurveyProject FindItem(object name)
        {
            AeccSurveyProject project = List.FirstOrDefault(p => p.Name == Convert.ToString(name));
            if (project == null)
                throw new ArgumentException("No survey project called " + name + " in " + GetWorkingFolder());
            return project;
        }

        /// <summary>
        /// The drawing's Survey.WorkingFolder, "Survey Databases" unless set; a relative folder is
        /// beside the drawing file.
        /// </summary>
        public string GetWorkingFolder()
        {
            string folder;
            if (!m_database.m_settings.TryGetValue("Survey.WorkingFolder", out folder))
                folder = "Survey Databases";
            string drawingFolder = m_database.Filename.Length > 0 ? Path.GetDirectoryName(m_database.Filename) : Environment.CurrentDirectory;
            return Path.GetFullPath(Path.Combine(drawingFolder, folder));
        }

        public void SetWorkingFolder(string folder)
        {
            m_database.m_settings["Survey.WorkingFolder"] = folder;
        }

        /// <summary>The open project: the drawing's Survey.Project, when the working folder holds it.</summary>
        internal AeccSurveyProject Current
        {
            get
            {
                string name;
                m_database.m_settings.TryGetValue("Survey.Project", out name);
                return List.FirstOrDefault(p => p.Name == name);
            }
            set
            {
                if (value == null)
                    m_database.m_settings.Remove("Survey.Project");
                else
                    m_database.m_settings["Survey.Project"] = value.Name;
            }
        }
    }

    /// <summary>A survey project: its folder's project.xml, read when first asked for.</summary>
    public partial class AeccSurveyProject
    {
        private readonly AeccSurveyProjects m_projects;
        private readonly string m_folder;
        private XElement m_root;

        internal AeccSurveyProject(AeccSurveyProjects projects, string folder)
        {
            m_projects = projects;
            m_folder = folder;
        }

        private XElement Root => m_root ?? (m_root = XDocument.Load(System.IO.Path.Combine(m_folder, AeccSurveyProjects.ProjectFile)).Root);

        public string Name => System.IO.Path.GetFileName(m_folder);

        public void Open()
        {
            m_projects.Current = this;
        }

        public void Close()
        {
            if (m_projects.Current?.Name == Name)
                m_projects.Current = null;
        }

        public IAeccSurveyProjectSettings GetProjectSettings() => new AeccSurveyProjectSettings(Root.Element("Settings"));

        /// <summary>The numbers of the project's points, ascending, as an int[].</summary>
        public object GetPointNumbers() => Root.Elements("Point").Select(p => new AeccSurveyPoint(p).Number).OrderBy(n => n).ToArray();

        public AeccSurveyPoint GetPointByNumber(int number)
        {
            XElement point = Root.Elements("Point").FirstOrDefault(p => (int)p.Attribute("Number") == number);
            if (point == null)
                throw new ArgumentException("No survey point " + number + " in " + Name);
            return new AeccSurveyPoint(point);
        }

        public AeccSurveyNetworks Networks => new AeccSurveyNetworks(Root.Elements("Network").Select(n => new AeccSurveyNetwork(n)));

        public AeccSurveyFigures Figures => new AeccSurveyFigures(Root.Elements("Figure").Select(f => new AeccSurveyFigure(this, f)));

        /// <summary>The point XProperties the project defines (PointProperties), LandXML ones then user-defined ones.</summary>
        public AeccSurveyXPropertyDefinition[] PointXPropertyDefinitions =>
            Root.Elements("PointProperties").Elements().Select(d => new AeccSurveyXPropertyDefinition(d)).ToArray();
    }

    public class AeccSurveyXPropertyDefinition
    {
        internal AeccSurveyXPropertyDefinition(XElement definition)
        {
            IsUserDefined = definition.Name == "UserDefined";
            Name = (string)definition.Attribute("Name");
            DisplayName = (string)definition.Attribute("DisplayName");
        }

        public bool IsUserDefined { get; }
        public string Name { get; }
        /// <summary>Null when the definition gives none.</summary>
        public string DisplayName { get; }
    }

    public partial interface IAeccSurveyProjectSettings
    {
        double ConvertMetricToUi(double value);
        double ConvertUiToMetric(double value);
    }

    /// <summary>The project's distance unit: Meter (the default), Foot or USFoot.</summary>
    public partial class AeccSurveyProjectSettings : IAeccSurveyProjectSettings
    {
        private readonly double m_metresPerUnit;

        internal AeccSurveyProjectSettings(XElement settings)
        {
            m_settings = settings;
            switch ((string)settings?.Attribute("DistanceUnit") ?? "Meter")
            {
                case "Foot":
                    m_metresPerUnit = 0.3048;
                    break;
                case "USFoot":
                    m_metresPerUnit = 1200.0 / 3937.0;
                    break;
                default:
                    m_metresPerUnit = 1;
                    break;
            }
        }

        public double ConvertMetricToUi(double value) => value / m_metresPerUnit;
        public double ConvertUiToMetric(double value) => value * m_metresPerUnit;
    }

    public enum AeccSurveyPointType
    {
        aeccSurveyPointTypeInvalid,
        aeccSurveyPointTypeSideshot,
        aeccSurveyPointTypeControlPoint,
        aeccSurveyPointTypeControlSetup,
        aeccSurveyPointTypeDirectionPassThrough
    }

    public interface IAeccSurveyPoint
    {
        int Number { get; }
        string Name { get; }
        double Northing { get; }
        double Easting { get; }
        double Elevation { get; }
        string Description { get; }
        double Latitude { get; }
        double Longitude { get; }
        int NetworkId { get; }
        AeccSurveyPointType Type { get; }
        int Revision { get; }
        IAeccSurveyUserDefinedXProperties UserDefinedXProperties { get; }
        AeccSurveyLandXMLXPropertiesRoot LandXMLXPropertiesRoot { get; }
    }

    /// <summary>
    /// A point of the project. With no Elevation it has the null elevation -1E+20; with no
    /// Latitude or Longitude, reading them fails, as for a point the project can't place.
    /// </summary>
    public partial class AeccSurveyPoint : IAeccSurveyPoint
    {
        private readonly XElement m_point;

        internal AeccSurveyPoint(XElement point)
        {
            m_point = point;
        }

        private double Value(string name, double? none = null)
        {
            XAttribute value = m_point.Attribute(name);
            if (value == null && none == null)
                throw new InvalidOperationException("Survey point " + Number + " has no " + name);
            return value == null ? none.Value : double.Parse(value.Value, CultureInfo.InvariantCulture);
        }

        public int Number => (int)m_point.Attribute("Number");
        public string Name => (string)m_point.Attribute("Name") ?? "";
        public double Northing => Value("Northing", 0);
        public double Easting => Value("Easting", 0);
        public double Elevation => Value("Elevation", -1E+20);
        public string Description => (string)m_point.Attribute("Description") ?? "";
        public double Latitude => Value("Latitude");
        public double Longitude => Value("Longitude");
        public int NetworkId => (int?)m_point.Attribute("NetworkId") ?? 0;
        public AeccSurveyPointType Type => (AeccSurveyPointType)Enum.Parse(typeof(AeccSurveyPointType), "aeccSurveyPointType" + ((string)m_point.Attribute("Type") ?? "Sideshot"));
        public int Revision => (int?)m_point.Attribute("Revision") ?? 0;
        public IAeccSurveyUserDefinedXProperties UserDefinedXProperties => new AeccSurveyXProperties(m_point.Elements("UserDefined"));
        public AeccSurveyLandXMLXPropertiesRoot LandXMLXPropertiesRoot => new AeccSurveyLandXMLXPropertiesRoot(m_point);
    }

    public interface IAeccSurveyXProperty
    {
        string Name { get; }
        /// <summary>Null when the property has no value.</summary>
        object Value { get; }
    }

    public interface IAeccSurveyUserDefinedXProperties
    {
        int Count { get; }
        IAeccSurveyXProperty Item(int index);
    }

    public interface IAeccSurveyLandXMLXProperties
    {
        int Count { get; }
        IAeccSurveyXProperty Item(int index);
    }

    public class AeccSurveyXProperty : IAeccSurveyXProperty
    {
        internal AeccSurveyXProperty(XElement property)
        {
            Name = (string)property.Attribute("Name");
            Value = (string)property.Attribute("Value");
        }

        public string Name { get; }
        public object Value { get; }
    }

    /// <summary>A point's or figure's XProperties of one kind, in the order the file gives them.</summary>
    public class AeccSurveyXProperties : IAeccSurveyUserDefinedXProperties, IAeccSurveyLandXMLXProperties
    {
        private readonly AeccSurveyXProperty[] m_properties;

        internal AeccSurveyXProperties(IEnumerable<XElement> properties)
        {
            m_properties = properties.Select(p => new AeccSurveyXProperty(p)).ToArray();
        }

        public int Count => m_properties.Length;
        public IAeccSurveyXProperty Item(int index) => m_properties[index];
    }

    /// <summary>The LandXML XProperties of a point or figure.</summary>
    public class AeccSurveyLandXMLXPropertiesRoot
    {
        private readonly XElement m_owner;

        internal AeccSurveyLandXMLXPropertiesRoot(XElement owner)
        {
            m_owner = owner;
        }

        public IAeccSurveyLandXMLXProperties GetItems() => new AeccSurveyXProperties(m_owner.Elements("LandXML"));
    }

    public class AeccSurveyNetwork
    {
        internal AeccSurveyNetwork(XElement network)
        {
            ID = (int)network.Attribute("ID");
            Name = (string)network.Attribute("Name") ?? "";
            Description = (string)network.Attribute("Description") ?? "";
        }

        public int ID { get; }
        public string Name { get; }
        public string Description { get; }
    }

    /// <summary>
    /// A figure of the project. It is in a drawing when the drawing holds a SurveyFigure of the
    /// same Name and Project.
    /// </summary>
    public partial class AeccSurveyFigure
    {
        private readonly AeccSurveyProject m_project;
        private readonly XElement m_figure;

        internal AeccSurveyFigure(AeccSurveyProject project, XElement figure)
        {
            m_project = project;
            m_figure = figure;
        }

        public string Name => (string)m_figure.Attribute("Name") ?? "";
        public string Site => (string)m_figure.Attribute("Site") ?? "";
        public string Style => (string)m_figure.Attribute("Style") ?? "";
        public string Layer => (string)m_figure.Attribute("Layer") ?? "0";
        public bool IsBreakline => bool.Parse((string)m_figure.Attribute("IsBreakline") ?? "False");
        public bool IsLotLine => bool.Parse((string)m_figure.Attribute("IsLotLine") ?? "False");
        public bool IsClosed => bool.Parse((string)m_figure.Attribute("IsClosed") ?? "False");

        public AeccSurveyFigureNodes FigureNodes => new AeccSurveyFigureNodes(m_project, m_figure.Elements("Node").ToArray());

        public IAeccSurveyUserDefinedXProperties UserDefinedXProperties => new AeccSurveyXProperties(m_figure.Elements("UserDefined"));
        public AeccSurveyLandXMLXPropertiesRoot LandXMLXPropertiesRoot => new AeccSurveyLandXMLXPropertiesRoot(m_figure);

        private SurveyFigure Entity(AcadDatabase database)
        {
            return database.Database.m_objects.OfType<SurveyFigure>()
                .FirstOrDefault(f => !f.IsErased && f.Name == Name && f.Project == m_project.Name);
        }

        public bool IsInDrawing(AcadDatabase database) => Entity(database) != null;

        /// <summary>The ObjectID of the figure's entity in the drawing, 0 when it isn't there.</summary>
        public long GetObjectId(AcadDatabase database) => (long)(Entity(database)?.ObjectId.OldIdPtr ?? IntPtr.Zero);
    }

    public class AeccSurveyFigureNodes : IEnumerable
    {
        private readonly AeccSurveyFigureNode[] m_nodes;

        internal AeccSurveyFigureNodes(AeccSurveyProject project, XElement[] nodes)
        {
            m_nodes = nodes.Select((n, i) => new AeccSurveyFigureNode(project, n, i + 1)).ToArray();
        }

        public int Count => m_nodes.Length;

        public IEnumerator GetEnumerator() => m_nodes.GetEnumerator();
    }

    /// <summary>
    /// A vertex of a figure, numbered from 1: at the survey point Point (X, Y, Z its easting,
    /// northing and elevation), or at its own X, Y, Z with Point0 0.
    /// </summary>
    public class AeccSurveyFigureNode
    {
        internal AeccSurveyFigureNode(AeccSurveyProject project, XElement node, int number)
        {
            NodeNumber = number;
            Point0 = (int?)node.Attribute("Point") ?? 0;
            AeccSurveyPoint point = Point0 == 0 ? null : project.GetPointByNumber(Point0);
            X = point?.Easting ?? (double)node.Attribute("X");
            Y = point?.Northing ?? (double)node.Attribute("Y");
            Z = point?.Elevation ?? (double?)node.Attribute("Z") ?? 0;
        }

        public int NodeNumber { get; }
        public int Point0 { get; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}
