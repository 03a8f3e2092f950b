// Stand-in for the CAD host's runtime namespace (Autodesk.AutoCAD.Runtime): command registration,
// the host's exception and angle formatting.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices.Core;

namespace Autodesk.AutoCAD.Runtime
{
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        Session = 0x200000
    }

    /// <summary>Marks a method as a command; the host registers it under its global name.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) : this(null, globalName, CommandFlags.Modal) { }
        public CommandMethodAttribute(string globalName, CommandFlags flags) : this(null, globalName, flags) { }
        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags)
        {
            GroupName = groupName;
            GlobalName = globalName;
            Flags = flags;
        }

        public string GroupName { get; }
        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    /// <summary>
    /// The members here are numbered 0 to 5 in order, unlike AutoCAD's error codes, so compare them
    /// by name and never by number.
    /// </summary>
    public enum ErrorStatus
    {
        OK,
        NullObjectId,
        WasErased,
        InvalidInput,
        KeyNotFound,
        NotApplicable
    }

    public class Exception : System.Exception
    {
        /// <summary>
        /// The message is the bare member name, such as "WasErased"; AutoCAD's own exception gives
        /// the name with a leading "e", such as "eWasErased".
        /// </summary>
        public Exception(ErrorStatus errorStatus) : base(errorStatus.ToString()) { ErrorStatus = errorStatus; }
        public Exception(ErrorStatus errorStatus, string message) : base(message) { ErrorStatus = errorStatus; }

        public ErrorStatus ErrorStatus { get; }
    }

    public enum AngularUnitFormat
    {
        Current = -1,
        Degrees = 0,
        DegreesMinutesSeconds = 1,
        Gradians = 2,
        Radians = 3,
        Surveyor = 4
    }

    public static class Converter
    {
        /// <summary>
        /// Formats an angle in radians (counter-clockwise from east) as the command line shows it:
        /// 45.0000, 45d0'0", 50.0000g, 0.7854r, N 45d0'0" E. Current follows the AUNITS variable.
        /// </summary>
        public static string AngleToString(double value, AngularUnitFormat format, int precision)
        {
            if (format == AngularUnitFormat.Current)
                format = (AngularUnitFormat)Convert.ToInt32(Application.GetSystemVariable("AUNITS"));
            double full = 2 * Math.PI;
            double a = ((value % full) + full) % full;
            string fixedPoint = "F" + precision;
            switch (format)
            {
                case AngularUnitFormat.Degrees:
                    return (a * 180 / Math.PI).ToString(fixedPoint, CultureInfo.InvariantCulture);
                case AngularUnitFormat.Gradians:
                    return (a * 200 / Math.PI).ToString(fixedPoint, CultureInfo.InvariantCulture) + "g";
                case AngularUnitFormat.Radians:
                    return a.ToString(fixedPoint, CultureInfo.InvariantCulture) + "r";
                case AngularUnitFormat.DegreesMinutesSeconds:
                    return ToDms(a * 180 / Math.PI, precision);
                default:
                    // A bearing: the angle from north or south toward east or west.
                    double deg = a * 180 / Math.PI;
                    double fromNorth = ((90 - deg) % 360 + 360) % 360;
                    string ns = fromNorth <= 90 || fromNorth >= 270 ? "N" : "S";
                    string ew = fromNorth < 180 ? "E" : "W";
                    double bearing = ns == "N" ? (fromNorth >= 270 ? 360 - fromNorth : fromNorth) : Math.Abs(180 - fromNorth);
                    if (bearing == 0)
                        return ns;
                    if (bearing == 90)
                        return ew;
                    return ns + " " + ToDms(bearing, precision) + " " + ew;
            }
        }

        /// <summary>
        /// Reads an angle as the command line takes it: 45d30'15", 50g, 0.7854r, N45d0'0"E, or a
        /// plain number in the AUNITS unit. Gives radians counter-clockwise from east.
        /// </summary>
        internal static bool TryParseAngle(string text, out double radians)
        {
            radians = 0;
            text = text.Replace(" ", string.Empty);
            Match bearing = Regex.Match(text, "^([NS])(.*?)([EW])$", RegexOptions.IgnoreCase);
            if (bearing.Success)
            {
                double b;
                if (!TryParseDegrees(bearing.Groups[2].Value, out b))
                    return false;
                bool north = char.ToUpperInvariant(bearing.Groups[1].Value[0]) == 'N';
                bool east = char.ToUpperInvariant(bearing.Groups[3].Value[0]) == 'E';
                double fromNorth = north ? (east ? b : 360 - b) : (east ? 180 - b : 180 + b);
                radians = (90 - fromNorth) * Math.PI / 180;
                return true;
            }
            int quarter = "ENWS".IndexOf(text.ToUpperInvariant());
            if (text.Length == 1 && quarter >= 0)
            {
                radians = quarter * Math.PI / 2;
                return true;
            }
            double value;
            char unit = text.Length > 0 ? char.ToLowerInvariant(text[text.Length - 1]) : ' ';
            if (unit == 'g' || unit == 'r')
            {
                if (!double.TryParse(text.Substring(0, text.Length - 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return false;
                radians = unit == 'g' ? value * Math.PI / 200 : value;
                return true;
            }
            if (text.IndexOf('d') < 0 && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                int aunits = Convert.ToInt32(Application.GetSystemVariable("AUNITS"));
                radians = aunits == 2 ? value * Math.PI / 200 : aunits == 3 ? value : value * Math.PI / 180;
                return true;
            }
            if (!TryParseDegrees(text, out value))
                return false;
            radians = value * Math.PI / 180;
            return true;
        }

        // Degrees as 45.5 or 45d30'0".
        private static bool TryParseDegrees(string text, out double degrees)
        {
            degrees = 0;
            Match dms = Regex.Match(text, "^(\\d+(?:\\.\\d*)?)(?:d(?:(\\d+(?:\\.\\d*)?)')?(?:(\\d+(?:\\.\\d*)?)\")?)?$");
            if (!dms.Success)
                return false;
            for (int i = 1; i <= 3; i++)
            {
                if (dms.Groups[i].Success)
                    degrees += double.Parse(dms.Groups[i].Value, CultureInfo.InvariantCulture) / Math.Pow(60, i - 1);
            }
            return true;
        }

        // Degrees, minutes and seconds as 45d30'15.50"; precision 0 keeps degrees, 1-2 minutes, 3-4
        // whole seconds, and each further step a decimal of the seconds.
        private static string ToDms(double degrees, int precision)
        {
            int decimals = Math.Max(0, precision - 4);
            double seconds = Math.Round(degrees * 3600, decimals);
            int d = (int)(seconds / 3600);
            int m = (int)((seconds - d * 3600) / 60);
            double s = seconds - d * 3600 - m * 60;
            if (precision == 0)
                return Math.Round(degrees).ToString(CultureInfo.InvariantCulture) + "d";
            if (precision <= 2)
                return string.Format(CultureInfo.InvariantCulture, "{0}d{1}'", d, Math.Round((seconds - d * 3600) / 60));
            return string.Format(CultureInfo.InvariantCulture, "{0}d{1}'{2}\"", d, m, s.ToString("F" + decimals, CultureInfo.InvariantCulture));
        }
    }
}
