// Stand-in for the civil host's managed settings (Autodesk.Civil.Settings): the drawing's ambient
// settings, read from and written to the drawing file's <AmbientSettings>.
using System;
using System.Globalization;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil
{
    public enum AngleUnitType
    {
        Degree,
        Grad,
        Radian
    }

    public enum AngleFormatType
    {
        Decimal,
        DecimalDegreeMinuteSecond,
        DegreeMinuteSecond,
        DegreeMinuteSecondSpaced
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>
    /// A setting's value, kept in the drawing under its section and name; an enum value by its
    /// member's name less the stem, which is empty here.
    /// </summary>
    public class Property<T>
    {
        private readonly Database m_database;
        private readonly string m_key;
        private readonly string m_default;

        internal Property(Database database, string key, string defaultValue)
        {
            m_database = database;
            m_key = key;
            m_default = defaultValue;
        }

        internal virtual string Stem => "";

        public T Value
        {
            get
            {
                string text;
                if (!m_database.m_settings.TryGetValue(m_key, out text))
                    text = m_default;
                if (typeof(T).IsEnum)
                    return (T)Enum.Parse(typeof(T), Stem + text, true);
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            set
            {
                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                m_database.m_settings[m_key] = typeof(T).IsEnum ? text.Substring(Stem.Length) : text;
            }
        }
    }
}

namespace Autodesk.Civil.Settings
{
    public partial class SettingsRoot
    {
        internal SettingsRoot(Database database) { m_database = database; DrawingSettings = new SettingsDrawing(database); }

        public SettingsDrawing DrawingSettings { get; }
    }

    public partial class SettingsDrawing
    {
        internal SettingsDrawing(Database database) { AmbientSettings = new SettingsAmbient(database); UnitZoneSettings = new SettingsUnitZone(database); }

        public SettingsAmbient AmbientSettings { get; }
    }

    public class SettingsAmbient
    {
        internal SettingsAmbient(Database database) { Direction = new SettingsDirection(database); }

        public SettingsDirection Direction { get; }
    }

    public class SettingsDirection
    {
        /// <summary>
        /// This stub keeps only Unit and Format, while the civil host's direction settings hold
        /// more, such as Precision.
        /// </summary>
        internal SettingsDirection(Database database)
        {
            Unit = new Property<AngleUnitType>(database, "Direction.Unit", "Degree");
            Format = new Property<AngleFormatType>(database, "Direction.Format", "DegreeMinuteSecond");
        }

        public Property<AngleUnitType> Unit { get; }
        public Property<AngleFormatType> Format { get; }
    }
}
