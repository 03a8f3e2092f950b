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
    /// <summary>A setting's value, kept in the drawing under its section and name.</summary>
    public class Property<T>
    {
        private readonly Database m_database;
        private readonly string m_key;
        private readonly T m_default;

        internal Property(Database database, string key, T defaultValue)
        {
            m_database = database;
            m_key = key;
            m_default = defaultValue;
        }

        public T Value
        {
            get
            {
                string text;
                if (!m_database.m_settings.TryGetValue(m_key, out text))
                    return m_default;
                return typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), text, true) : (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            set
            {
                m_database.m_settings[m_key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}

namespace Autodesk.Civil.Settings
{
    public class SettingsRoot
    {
        internal SettingsRoot(Database database) { DrawingSettings = new SettingsDrawing(database); }

        public SettingsDrawing DrawingSettings { get; }
    }

    public class SettingsDrawing
    {
        internal SettingsDrawing(Database database) { AmbientSettings = new SettingsAmbient(database); }

        public SettingsAmbient AmbientSettings { get; }
    }

    public class SettingsAmbient
    {
        internal SettingsAmbient(Database database) { Direction = new SettingsDirection(database); }

        public SettingsDirection Direction { get; }
    }

    public class SettingsDirection
    {
        internal SettingsDirection(Database database)
        {
            Unit = new Property<AngleUnitType>(database, "Direction.Unit", AngleUnitType.Degree);
            Format = new Property<AngleFormatType>(database, "Direction.Format", AngleFormatType.DegreeMinuteSecond);
        }

        public Property<AngleUnitType> Unit { get; }
        public Property<AngleFormatType> Format { get; }
    }
}
