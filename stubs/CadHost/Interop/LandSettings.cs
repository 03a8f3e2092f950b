// Stand-in for the civil host's automation API (Autodesk.AECC.Interop.Land): the drawing's ambient
// settings. They read and write the same values as the managed settings (Autodesk.Civil.Settings),
// kept by the drawing under "Section.Name" with the enum members' names less their "aecc<Type>"
// stem (aeccAngleUnitDegree is stored as Degree).
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AECC.Interop.Land
{
    public enum AeccCoordinateUnitType
    {
        aeccCoordinateUnitFoot,
        aeccCoordinateUnitMeter
    }

    public enum AeccAngleUnitType
    {
        aeccAngleUnitDegree,
        aeccAngleUnitGrad,
        aeccAngleUnitRadian
    }

    public enum AeccFormatType
    {
        aeccFormatDecimal,
        aeccFormatDecimalDegreeMinuteSecond,
        aeccFormatDegreeMinuteSecond,
        aeccFormatDegreeMinuteSecondSpaced
    }

    public enum AeccRoundingType
    {
        aeccRoundingNormal,
        aeccRoundingUp,
        aeccRoundingTruncate
    }

    public enum AeccSignType
    {
        aeccSignNegative,
        aeccSignAlways,
        aeccSignNever
    }

    public enum AeccDirectionType
    {
        aeccDirectionShortName,
        aeccDirectionShortNameSpaced,
        aeccDirectionLongName,
        aeccDirectionLongNameSpaced
    }

    public enum AeccDirectionCapitalType
    {
        aeccDirectionCapitalUpper,
        aeccDirectionCapitalLower,
        aeccDirectionCapitalTitle
    }

    public enum AeccMeasurementType
    {
        aeccMeasurementBearings,
        aeccMeasurementNorthAzimuth,
        aeccMeasurementSouthAzimuth
    }

    public enum AeccStationDelimiterCharacterType
    {
        aeccStationDelimiterAutomatic,
        aeccStationDelimiterPlusSign,
        aeccStationDelimiterMinusSign,
        aeccStationDelimiterUnderscore,
        aeccStationDelimiterNone
    }

    public enum AeccGradeSlopeFormatType
    {
        aeccGradeSlopeFormatPercent,
        aeccGradeSlopeFormatDecimal
    }

    /// <summary>
    /// One ambient setting of the drawing, with its value as the API types it: an enum member is
    /// kept less its stem (aeccAngleUnitDegree as Degree), as the managed settings keep it.
    /// </summary>
    public class AeccSettingsProperty<T> : Autodesk.Civil.DatabaseServices.Property<T>
    {
        internal AeccSettingsProperty(Database database, string key, string defaultValue) : base(database, key, defaultValue) { }

        // aecc and the type's name less Aecc and Type (aeccAngleUnit for AeccAngleUnitType), or
        // else what all the members' names begin with (aeccStationDelimiter).
        internal override string Stem
        {
            get
            {
                string[] names = System.Enum.GetNames(typeof(T));
                string stem = "aecc" + typeof(T).Name.Substring(4, typeof(T).Name.Length - 8);
                while (!System.Array.TrueForAll(names, n => n.StartsWith(stem)))
                    stem = stem.Substring(0, stem.Length - 1);
                return stem;
            }
        }
    }

    /// <summary>Unit, precision, rounding and sign, which every kind of value has.</summary>
    public abstract class AeccSettingsValue
    {
        internal AeccSettingsValue(Database database, string section, string precision)
        {
            Precision = new AeccSettingsProperty<int>(database, section + ".Precision", precision);
            Rounding = new AeccSettingsProperty<AeccRoundingType>(database, section + ".Rounding", "Normal");
            Sign = new AeccSettingsProperty<AeccSignType>(database, section + ".Sign", "Negative");
        }

        public AeccSettingsProperty<int> Precision { get; }
        public AeccSettingsProperty<AeccRoundingType> Rounding { get; }
        public AeccSettingsProperty<AeccSignType> Sign { get; }
    }

    public interface IAeccSettingsDistance
    {
        AeccSettingsProperty<AeccCoordinateUnitType> Unit { get; }
        AeccSettingsProperty<int> Precision { get; }
        AeccSettingsProperty<AeccRoundingType> Rounding { get; }
        AeccSettingsProperty<AeccSignType> Sign { get; }
    }

    /// <summary>Lengths: distances, coordinates and elevations.</summary>
    public class AeccSettingsDistance : AeccSettingsValue, IAeccSettingsDistance
    {
        internal AeccSettingsDistance(Database database, string section, string precision)
            : base(database, section, precision)
        {
            Unit = new AeccSettingsProperty<AeccCoordinateUnitType>(database, section + ".Unit", "Foot");
        }

        public AeccSettingsProperty<AeccCoordinateUnitType> Unit { get; }
    }

    public class AeccSettingsCoordinate : AeccSettingsDistance
    {
        internal AeccSettingsCoordinate(Database database) : base(database, "Coordinate", "4") { }
    }

    public class AeccSettingsElevation : AeccSettingsDistance
    {
        internal AeccSettingsElevation(Database database) : base(database, "Elevation", "3") { }
    }

    public class AeccSettingsAngle : AeccSettingsValue
    {
        internal AeccSettingsAngle(Database database, string section)
            : base(database, section, "4")
        {
            Unit = new AeccSettingsProperty<AeccAngleUnitType>(database, section + ".Unit", "Degree");
            Format = new AeccSettingsProperty<AeccFormatType>(database, section + ".Format", "DegreeMinuteSecond");
        }

        public AeccSettingsProperty<AeccAngleUnitType> Unit { get; }
        public AeccSettingsProperty<AeccFormatType> Format { get; }
    }

    public class AeccSettingsDirection : AeccSettingsAngle
    {
        internal AeccSettingsDirection(Database database)
            : base(database, "Direction")
        {
            Direction = new AeccSettingsProperty<AeccDirectionType>(database, "Direction.Direction", "ShortName");
            Capitalization = new AeccSettingsProperty<AeccDirectionCapitalType>(database, "Direction.Capitalization", "Upper");
            MeasurementType = new AeccSettingsProperty<AeccMeasurementType>(database, "Direction.MeasurementType", "Bearings");
            BearingQuadrant = new AeccSettingsProperty<bool>(database, "Direction.BearingQuadrant", "True");
        }

        public AeccSettingsProperty<AeccDirectionType> Direction { get; }
        public AeccSettingsProperty<AeccDirectionCapitalType> Capitalization { get; }
        public AeccSettingsProperty<AeccMeasurementType> MeasurementType { get; }
        /// <summary>Whether a bearing shows its quadrant's names.</summary>
        public AeccSettingsProperty<bool> BearingQuadrant { get; }
    }

    public class AeccSettingsGradeSlope : AeccSettingsValue
    {
        internal AeccSettingsGradeSlope(Database database)
            : base(database, "GradeSlope", "2")
        {
            Format = new AeccSettingsProperty<AeccGradeSlopeFormatType>(database, "GradeSlope.Format", "Percent");
        }

        public AeccSettingsProperty<AeccGradeSlopeFormatType> Format { get; }
    }

    public interface IAeccSettingsStation
    {
        AeccSettingsProperty<AeccStationDelimiterCharacterType> StationDelimiterCharacter { get; }
    }

    /// <summary>Stations: a length with the character between its hundreds (thousands in meters) and the rest.</summary>
    public class AeccSettingsStation : AeccSettingsDistance, IAeccSettingsStation
    {
        internal AeccSettingsStation(Database database)
            : base(database, "Station", "2")
        {
            StationDelimiterCharacter = new AeccSettingsProperty<AeccStationDelimiterCharacterType>(database, "Station.StationDelimiterCharacter", "PlusSign");
        }

        public AeccSettingsProperty<AeccStationDelimiterCharacterType> StationDelimiterCharacter { get; }
    }

    /// <summary>
    /// The ambient settings. A feature's (points, alignments, profiles) are the drawing's own, as
    /// when no feature overrides them.
    /// </summary>
    public partial class AeccSettingsAmbient
    {
        internal AeccSettingsAmbient(Database database)
        {
            DistanceSettings = new AeccSettingsDistance(database, "Distance", "3");
            CoordinateSettings = new AeccSettingsCoordinate(database);
            ElevationSettings = new AeccSettingsElevation(database);
            AngleSettings = new AeccSettingsAngle(database, "Angle");
            DirectionSettings = new AeccSettingsDirection(database);
            GradeSlopeSettings = new AeccSettingsGradeSlope(database);
            StationSettings = new AeccSettingsStation(database);
        }

        public AeccSettingsDistance DistanceSettings { get; }
        public AeccSettingsCoordinate CoordinateSettings { get; }
        public AeccSettingsElevation ElevationSettings { get; }
        public AeccSettingsAngle AngleSettings { get; }
        public AeccSettingsDirection DirectionSettings { get; }
        public AeccSettingsGradeSlope GradeSlopeSettings { get; }
        public AeccSettingsStation StationSettings { get; }
    }

    public partial class AeccSettingsFeature
    {
        internal AeccSettingsFeature(AeccSettingsAmbient ambient) { AmbientSettings = ambient; }

        public AeccSettingsAmbient AmbientSettings { get; }
    }

    public partial class AeccSettingsRoot
    {
        internal AeccSettingsRoot(Database database)
        {
            AeccSettingsAmbient ambient = new AeccSettingsAmbient(database);
            DrawingSettings = new AeccSettingsFeature(ambient) { UnitZoneSettings = new AeccSettingsUnitZone(database) };
            // Point, alignment and profile settings are the drawing settings object itself, so a
            // value set through any one of them changes it for all four. In Civil 3D, each feature
            // can override the drawing's ambient settings on its own.
            PointSettings = DrawingSettings;
            AlignmentSettings = DrawingSettings;
            ProfileSettings = DrawingSettings;
        }

        public AeccSettingsFeature DrawingSettings { get; }
        public AeccSettingsFeature PointSettings { get; }
        public AeccSettingsFeature AlignmentSettings { get; }
        public AeccSettingsFeature ProfileSettings { get; }
    }
}

namespace Autodesk.AECC.Interop.Pipe
{
    /// <summary>The pipe library's length unit; its values are the land library's.</summary>
    public enum AeccUnitType
    {
    }

    /// <summary>The pipe library's sign of a coordinate; its values are the land library's.</summary>
    public enum AeccUnitCoordinateType
    {
    }
}
