// Stand-in for the civil host's managed unit and zone settings (Autodesk.Civil.Settings): the
// drawing's units and coordinate system, <AmbientSettings><UnitZone DrawingUnits="Meters"
// CoordinateSystemCode="UTM83-10" /> in the drawing file, as the automation API reads them.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil
{
    public enum DrawingUnitType
    {
        Feet,
        Meters
    }
}

namespace Autodesk.Civil.Settings
{
    public partial class SettingsDrawing
    {
        public SettingsUnitZone UnitZoneSettings { get; }
    }

    public class SettingsUnitZone
    {
        private readonly Database m_database;

        internal SettingsUnitZone(Database database)
        {
            m_database = database;
        }

        public DrawingUnitType DrawingUnits => new Property<DrawingUnitType>(m_database, "UnitZone.DrawingUnits", "Feet").Value;

        /// <summary>The code of the drawing's coordinate system; empty when it has none.</summary>
        public string CoordinateSystemCode => new Property<string>(m_database, "UnitZone.CoordinateSystemCode", "").Value;
    }
}
