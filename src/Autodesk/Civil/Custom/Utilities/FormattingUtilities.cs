using System;
using Autodesk.AECC.Interop.Land;
using AeccPipeLib = Autodesk.AECC.Interop.Pipe;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Formats values for the reports with the drawing's ambient settings. Numbers are written
    /// with a point and no group separators, so the filters can read them back; no unit
    /// conversion is done.
    /// </summary>
    public static class FormattingUtilities
    {
        #region Ambient settings

        public static string ConvertCoordinateToCurrentAmbientSetting(double coordinate)
        {
            AeccSettingsCoordinate settings = C3DCOM.AeccDb.Settings.PointSettings.AmbientSettings.CoordinateSettings;
            return FormatDistance(coordinate, settings.Unit.Value, settings.Precision.Value, settings.Rounding.Value, settings.Sign.Value);
        }

        public static string ConvertElevationToCurrentAmbientSetting(double elevation)
        {
            AeccSettingsElevation settings = C3DCOM.AeccDb.Settings.PointSettings.AmbientSettings.ElevationSettings;
            return FormatDistance(elevation, settings.Unit.Value, settings.Precision.Value, settings.Rounding.Value, settings.Sign.Value);
        }

        public static string ConvertDistanceToCurrentAmbientSetting(double distance)
        {
            AeccSettingsDistance settings = C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
            return FormatDistance(distance, settings.Unit.Value, settings.Precision.Value, settings.Rounding.Value, settings.Sign.Value);
        }

        /// <summary>
        /// A latitude or longitude in decimal degrees with the points' angle settings and its
        /// hemisphere, for example 45°30'15" N or 122°10'00" W.
        /// </summary>
        public static string ConvertLatLongToCurrentPointSetting(double degrees, bool isLatitude)
        {
            AeccSettingsAngle settings = C3DCOM.AeccDb.Settings.PointSettings.AmbientSettings.AngleSettings;
            string hemisphere;
            if (isLatitude)
            {
                hemisphere = degrees < 0 ? LocalizedStrings.ReportFormat_SUppercase : LocalizedStrings.ReportFormat_NUppercase;
            }
            else
            {
                hemisphere = degrees < 0 ? LocalizedStrings.ReportFormat_WUppercase : LocalizedStrings.ReportFormat_EUppercase;
            }
            return FormatAngle(Math.Abs(degrees) * Math.PI / 180, AeccAngleUnitType.aeccAngleUnitDegree, settings.Precision.Value,
                settings.Rounding.Value, settings.Format.Value, AeccSignType.aeccSignNever) + " " + hemisphere;
        }

        /// <summary>
        /// A station rounded to the alignments' distance precision.
        /// </summary>
        public static double RoundStation(double station)
        {
            return Math.Round(station, C3DCOM.AeccDb.Settings.AlignmentSettings.AmbientSettings.DistanceSettings.Precision.Value);
        }

        #endregion

        #region Formats

        /// <summary>
        /// A length with its precision, rounding and sign; bShowUnit adds the unit's abbreviation.
        /// </summary>
        public static string FormatDistance(double distance, AeccCoordinateUnitType unit, int precision, AeccRoundingType rounding, AeccSignType sign, bool bShowUnit = false)
        {
            string text = FormatNumber(distance, precision, rounding, sign);
            if (bShowUnit)
            {
                text += " " + (unit == AeccCoordinateUnitType.aeccCoordinateUnitMeter ? LocalizedStrings.ReportFormat_M : LocalizedStrings.ReportFormat_Foot);
            }
            return text;
        }

        /// <summary>
        /// The same for callers that hold the pipe library's unit, rounding and sign values.
        /// </summary>
        public static string FormatDistance(double distance, AeccPipeLib.AeccUnitType unit, int precision, int rounding, AeccPipeLib.AeccUnitCoordinateType sign, bool bShowUnit)
        {
            return FormatDistance(distance, (AeccCoordinateUnitType)unit, precision, (AeccRoundingType)rounding, (AeccSignType)sign, bShowUnit);
        }

        /// <summary>
        /// A grade given as rise over run: 0.025 is 2.50% as a percent.
        /// </summary>
        public static string FormatGrade(double grade, AeccGradeSlopeFormatType format, int precision, AeccRoundingType rounding, AeccSignType sign)
        {
            if (format == AeccGradeSlopeFormatType.aeccGradeSlopeFormatPercent)
            {
                return FormatNumber(grade * 100, precision, rounding, sign) + "%";
            }
            return FormatNumber(grade, precision, rounding, sign);
        }

        /// <summary>
        /// An angle given in radians, in degrees (decimal with °, or degrees, minutes and seconds
        /// as the format says), grads or radians.
        /// </summary>
        public static string FormatAngle(double angle, AeccAngleUnitType unit, int precision, AeccRoundingType rounding, AeccFormatType format, AeccSignType sign)
        {
            switch (unit)
            {
                case AeccAngleUnitType.aeccAngleUnitGrad:
                    return FormatNumber(angle * 200 / Math.PI, precision, rounding, sign);
                case AeccAngleUnitType.aeccAngleUnitRadian:
                    return FormatNumber(angle, precision, rounding, sign);
            }
            double degrees = angle * 180 / Math.PI;
            if (format == AeccFormatType.aeccFormatDecimal)
            {
                return FormatNumber(degrees, precision, rounding, sign) + "°";
            }
            string text = CalculationUtilities.DDtoDMS(Math.Abs(degrees), precision, format);
            return SignOf(degrees, sign) + text;
        }

        /// <summary>
        /// A direction given as an azimuth in radians, clockwise from north. As a bearing it is
        /// the angle from north or south toward east or west, with the quadrant's names in the
        /// direction type and capitalization asked for (N 45°00'00" E, north 45°00'00" east);
        /// without bearingQuadrant the names are left out. As a north or south azimuth it is the
        /// angle clockwise from that end.
        /// </summary>
        public static string FormatDirection(double direction, AeccAngleUnitType unit, int precision, AeccRoundingType rounding, AeccFormatType format,
            AeccDirectionType directionType, AeccDirectionCapitalType capitalization, AeccSignType sign, AeccMeasurementType measurementType, bool bearingQuadrant)
        {
            double azimuth = ((direction % (2 * Math.PI)) + 2 * Math.PI) % (2 * Math.PI);
            if (measurementType == AeccMeasurementType.aeccMeasurementNorthAzimuth)
            {
                return FormatAngle(azimuth, unit, precision, rounding, format, sign);
            }
            if (measurementType == AeccMeasurementType.aeccMeasurementSouthAzimuth)
            {
                return FormatAngle((azimuth + Math.PI) % (2 * Math.PI), unit, precision, rounding, format, sign);
            }

            bool north = azimuth <= Math.PI / 2 || azimuth >= 3 * Math.PI / 2;
            bool east = azimuth <= Math.PI;
            double bearing = north ? (east ? azimuth : 2 * Math.PI - azimuth) : (east ? Math.PI - azimuth : azimuth - Math.PI);
            string angle = FormatAngle(bearing, unit, precision, rounding, format, AeccSignType.aeccSignNever);
            if (!bearingQuadrant)
            {
                return angle;
            }
            string space = directionType == AeccDirectionType.aeccDirectionShortNameSpaced || directionType == AeccDirectionType.aeccDirectionLongNameSpaced ? " " : "";
            bool longName = directionType == AeccDirectionType.aeccDirectionLongName || directionType == AeccDirectionType.aeccDirectionLongNameSpaced;
            return QuadrantName(north ? 'N' : 'S', longName, capitalization) + space + angle + space + QuadrantName(east ? 'E' : 'W', longName, capitalization);
        }

        /// <summary>
        /// A value rounded to the precision: normally (halves away from zero), up away from zero,
        /// or by truncating.
        /// </summary>
        public static double RoundDouble(double value, int precision, AeccRoundingType rounding)
        {
            double scale = Math.Pow(10, precision);
            double magnitude = Math.Abs(value) * scale;
            switch (rounding)
            {
                case AeccRoundingType.aeccRoundingUp:
                    magnitude = Math.Ceiling(magnitude - 1e-9);
                    break;
                case AeccRoundingType.aeccRoundingTruncate:
                    magnitude = Math.Floor(magnitude + 1e-9);
                    break;
                default:
                    magnitude = Math.Round(magnitude, MidpointRounding.AwayFromZero);
                    break;
            }
            return Math.Sign(value) * magnitude / scale;
        }

        #endregion

        #region Private Members

        private static string QuadrantName(char quadrant, bool longName, AeccDirectionCapitalType capitalization)
        {
            bool lower = capitalization == AeccDirectionCapitalType.aeccDirectionCapitalLower;
            bool title = capitalization == AeccDirectionCapitalType.aeccDirectionCapitalTitle;
            switch (quadrant)
            {
                case 'N':
                    if (!longName) return lower ? LocalizedStrings.ReportFormat_NLowercase : LocalizedStrings.ReportFormat_NUppercase;
                    return lower ? LocalizedStrings.ReportFormat_NorthLowercase : title ? LocalizedStrings.ReportFormat_NorthTitleCaps : LocalizedStrings.ReportFormat_NorthUppercase;
                case 'S':
                    if (!longName) return lower ? LocalizedStrings.ReportFormat_SLowercase : LocalizedStrings.ReportFormat_SUppercase;
                    return lower ? LocalizedStrings.ReportFormat_SouthLowercase : title ? LocalizedStrings.ReportFormat_SouthTitleCaps : LocalizedStrings.ReportFormat_SouthUppercase;
                case 'E':
                    if (!longName) return lower ? LocalizedStrings.ReportFormat_ELowercase : LocalizedStrings.ReportFormat_EUppercase;
                    return lower ? LocalizedStrings.ReportFormat_EastLowercase : title ? LocalizedStrings.ReportFormat_EastTitleCaps : LocalizedStrings.ReportFormat_EastUppercase;
                default:
                    if (!longName) return lower ? LocalizedStrings.ReportFormat_WLowercase : LocalizedStrings.ReportFormat_WUppercase;
                    return lower ? LocalizedStrings.ReportFormat_WestLowercase : title ? LocalizedStrings.ReportFormat_WestTitleCaps : LocalizedStrings.ReportFormat_WestUppercase;
            }
        }

        /// <summary>
        /// Rounds to the precision and writes the sign as asked: for negatives only, always, or
        /// never.
        /// </summary>
        private static string FormatNumber(double value, int precision, AeccRoundingType rounding, AeccSignType sign)
        {
            double rounded = Math.Abs(RoundDouble(value, precision, rounding));
            return (rounded == 0 ? "" : SignOf(value, sign)) + rounded.ToString("F" + Math.Max(0, precision), System.Globalization.CultureInfo.InvariantCulture);
        }

        private static string SignOf(double value, AeccSignType sign)
        {
            if (sign == AeccSignType.aeccSignNever)
            {
                return "";
            }
            if (value < 0)
            {
                return "-";
            }
            return sign == AeccSignType.aeccSignAlways ? "+" : "";
        }

        #endregion
    }
}
