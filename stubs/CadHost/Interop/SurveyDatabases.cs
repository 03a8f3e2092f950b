// Stand-in for the civil host's survey automation API (Autodesk.AECC.Interop.Survey): what a
// project summary reads of a survey database: a project's path (its project.xml), GUID and its
// settings' units and zone; the IDs of its points and figures (their places in the file from 1,
// unless the file gives an ID), a figure's network and node count; the projects, networks and
// figures as collections.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.AECC.Interop.Survey
{
    public interface IAeccSurveyProjectCollection : IEnumerable
    {
    }

    public partial class AeccSurveyProjects : IAeccSurveyProjectCollection
    {
    }

    public interface IAeccSurveyNetworkCollection : IEnumerable
    {
        int Count { get; }
    }

    public class AeccSurveyNetworks : List<AeccSurveyNetwork>, IAeccSurveyNetworkCollection
    {
        internal AeccSurveyNetworks(IEnumerable<AeccSurveyNetwork> networks) : base(networks)
        {
        }
    }

    public interface IAeccSurveyFigureCollection : IEnumerable
    {
        int Count { get; }
    }

    public class AeccSurveyFigures : List<AeccSurveyFigure>, IAeccSurveyFigureCollection
    {
        internal AeccSurveyFigures(IEnumerable<AeccSurveyFigure> figures) : base(figures)
        {
        }
    }

    public partial class AeccSurveyProject
    {
        /// <summary>The project's file, in its folder of the working folder.</summary>
        public string Path => System.IO.Path.Combine(m_folder, AeccSurveyProjects.ProjectFile);

        public string ProjectGUID => (string)Root.Attribute("GUID") ?? "";
    }

    public enum AeccSurveyAngleUnitType
    {
        Degree,
        Grad,
        Radian
    }

    public enum AeccSurveyDistanceUnitType
    {
        Meter,
        Foot,
        USFoot
    }

    public partial interface IAeccSurveyProjectSettings
    {
        AeccSurveyAngleUnitType AngleUnit { get; }
        AeccSurveyDistanceUnitType DistanceUnit { get; }
        string Zone { get; }
    }

    /// <summary>Settings AngleUnit (Degree, the default, Grad or Radian) and Zone (none unless given), besides DistanceUnit.</summary>
    public partial class AeccSurveyProjectSettings
    {
        private readonly XElement m_settings;

        private string Setting(string name, string none) => (string)m_settings?.Attribute(name) ?? none;

        public AeccSurveyAngleUnitType AngleUnit => (AeccSurveyAngleUnitType)System.Enum.Parse(typeof(AeccSurveyAngleUnitType), Setting("AngleUnit", "Degree"));
        public AeccSurveyDistanceUnitType DistanceUnit => (AeccSurveyDistanceUnitType)System.Enum.Parse(typeof(AeccSurveyDistanceUnitType), Setting("DistanceUnit", "Meter"));
        public string Zone => Setting("Zone", "");
    }

    public partial class AeccSurveyPoint
    {
        public int ID => (int?)m_point.Attribute("ID") ?? m_point.ElementsBeforeSelf("Point").Count() + 1;
    }

    public partial class AeccSurveyFigure
    {
        public int ID => (int?)m_figure.Attribute("ID") ?? m_figure.ElementsBeforeSelf("Figure").Count() + 1;
        public int NetworkId => (int?)m_figure.Attribute("NetworkId") ?? 0;
        public int PointCount => m_figure.Elements("Node").Count();
    }
}
