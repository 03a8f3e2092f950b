// Stand-in for the civil host's managed profile settings (Autodesk.Civil.Settings): the heights and
// the headlight angle that profiles' sight distances are taken with, kept in the drawing file's
// <AmbientSettings> as <ProfilesCreation .../>; by default the design-guide values in the drawing's
// distance unit.
using System;
using System.Reflection;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.Settings
{
    public partial class SettingsRoot
    {
        private readonly Database m_database;

        /// <summary>The settings of a kind of object or of a command, read from the drawing.</summary>
        public T GetSettings<T>() where T : class => (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { m_database }, null);
    }

    public class SettingsProfile
    {
        internal SettingsProfile(Database database) { ProfilesCreation = new SettingsProfileCreation(database); }

        public SettingsProfileCreation ProfilesCreation { get; }
    }

    public class SettingsProfileCreation
    {
        internal SettingsProfileCreation(Database database)
        {
            bool meter = new AeccSettingsDistance(database, "Distance", "3").Unit.Value == AeccCoordinateUnitType.aeccCoordinateUnitMeter;
            HeadlightAngle = new Property<double>(database, "ProfilesCreation.HeadlightAngle", "0.017453292519943295");
            HeadlightHeight = new Property<double>(database, "ProfilesCreation.HeadlightHeight", meter ? "0.6" : "2");
            PassingEyeHeight = new Property<double>(database, "ProfilesCreation.PassingEyeHeight", meter ? "1.08" : "3.5");
            PassingObjectHeight = new Property<double>(database, "ProfilesCreation.PassingObjectHeight", meter ? "1.08" : "3.5");
            StopEyeHeight = new Property<double>(database, "ProfilesCreation.StopEyeHeight", meter ? "1.08" : "3.5");
            StopObjectHeight = new Property<double>(database, "ProfilesCreation.StopObjectHeight", meter ? "0.6" : "2");
        }

        /// <summary>The angle of the headlight beam above the car's grade, in radians.</summary>
        public Property<double> HeadlightAngle { get; }
        public Property<double> HeadlightHeight { get; }
        public Property<double> PassingEyeHeight { get; }
        public Property<double> PassingObjectHeight { get; }
        public Property<double> StopEyeHeight { get; }
        public Property<double> StopObjectHeight { get; }
    }
}
