// Stand-in for the civil host's surface command settings (Autodesk.Civil.Settings): the elevations a
// new surface leaves out and how contours are added to a surface, kept in the drawing file's
// <AmbientSettings> as <CreateSurface .../> and <AddSurfaceContours .../>, with defaults.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.Settings
{
    public class SettingsCmdCreateSurface
    {
        internal SettingsCmdCreateSurface(Database database) { BuildOptions = new SettingsCmdBuildOptions(database); }

        public SettingsCmdBuildOptions BuildOptions { get; }
    }

    public class SettingsCmdBuildOptions
    {
        internal SettingsCmdBuildOptions(Database database)
        {
            ExcludeElevationsLessThan = new Property<bool>(database, "CreateSurface.ExcludeElevationsLessThan", "False");
            ElevationLessThan = new Property<double>(database, "CreateSurface.ElevationLessThan", "0");
            ExcludeElevationsGreaterThan = new Property<bool>(database, "CreateSurface.ExcludeElevationsGreaterThan", "False");
            ElevationGreaterThan = new Property<double>(database, "CreateSurface.ElevationGreaterThan", "0");
        }

        public Property<bool> ExcludeElevationsLessThan { get; }
        public Property<double> ElevationLessThan { get; }
        public Property<bool> ExcludeElevationsGreaterThan { get; }
        public Property<double> ElevationGreaterThan { get; }
    }

    public class SettingsCmdAddSurfaceContours
    {
        internal SettingsCmdAddSurfaceContours(Database database) { AddDataOptions = new SettingsCmdAddContoursOptions(database); }

        public SettingsCmdAddContoursOptions AddDataOptions { get; }
    }

    /// <summary>How contours are added: supplemented, weeded, and their flat areas minimized.</summary>
    public class SettingsCmdAddContoursOptions
    {
        internal SettingsCmdAddContoursOptions(Database database)
        {
            MidOrdinateDistance = new Property<double>(database, "AddSurfaceContours.MidOrdinateDistance", "1");
            SupplementingDistance = new Property<double>(database, "AddSurfaceContours.SupplementingDistance", "100");
            WeedingDistance = new Property<double>(database, "AddSurfaceContours.WeedingDistance", "15");
            WeedingAngle = new Property<double>(database, "AddSurfaceContours.WeedingAngle", "4");
            AddPointsToFlatEdges = new Property<bool>(database, "AddSurfaceContours.AddPointsToFlatEdges", "True");
            AddPointsToFlatTriangles = new Property<bool>(database, "AddSurfaceContours.AddPointsToFlatTriangles", "True");
            FillGapsInContourData = new Property<bool>(database, "AddSurfaceContours.FillGapsInContourData", "True");
            SwapEdges = new Property<bool>(database, "AddSurfaceContours.SwapEdges", "False");
        }

        public Property<double> MidOrdinateDistance { get; }
        public Property<double> SupplementingDistance { get; }
        public Property<double> WeedingDistance { get; }
        /// <summary>In degrees.</summary>
        public Property<double> WeedingAngle { get; }
        public Property<bool> AddPointsToFlatEdges { get; }
        public Property<bool> AddPointsToFlatTriangles { get; }
        public Property<bool> FillGapsInContourData { get; }
        public Property<bool> SwapEdges { get; }
    }
}
