using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.Custom.Utilities
{
    public static class CalculationUtilities
    {
        /// <summary>
        /// True for text that reads as a number greater than or equal to zero.
        /// </summary>
        public static bool IsPositiveNumber(string text)
        {
            double value;
            return double.TryParse(text, out value) && value >= 0;
        }

        public static double Distance2D(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        /// <summary>
        /// The rise from the first elevation to the second.
        /// </summary>
        public static double GetVerticalDistance(double z1, double z2)
        {
            return z2 - z1;
        }

        /// <summary>
        /// The slope from the first point to the second as a percent with two decimals, so a rise
        /// of 1 over 8 gives "12.50%".
        /// </summary>
        public static string GetSlope(double e1, double n1, double z1, double e2, double n2, double z2)
        {
            return (GetVerticalDistance(z1, z2) / Distance2D(e1, n1, e2, n2) * 100).ToString("F2") + "%";
        }

        /// <summary>
        /// The direction from the first point to the second, clockwise from north, in radians
        /// from -π to π: northing before easting, so due east gives π/2.
        /// </summary>
        public static double CalcBearingRad(double n1, double e1, double n2, double e2)
        {
            return Math.Atan2(e2 - e1, n2 - n1);
        }

        /// <summary>
        /// The angle of the line between the points in the XY plane, counter-clockwise from east,
        /// in radians: from (0,0) to (0,5) gives π/2.
        /// </summary>
        public static double GetAngleFromPoints(Point3d ptStart, Point3d ptEnd)
        {
            return Math.Atan2(ptEnd.Y - ptStart.Y, ptEnd.X - ptStart.X);
        }

        /// <summary>
        /// An angle in decimal degrees as degrees, minutes and seconds. The precision counts
        /// decimals as in DDD.MMSSss: 0 shows degrees, 2 minutes, 4 whole seconds, 6 seconds to two
        /// decimals.
        /// For example 45.5042 at precision 4 gives 45°30'15" (45° 30' 15" spaced, 45.3015 for
        /// decimal DMS).
        /// </summary>
        public static string DDtoDMS(double angle, int precision, AeccFormatType format)
        {
            string sign = angle < 0 ? "-" : "";
            // Rounded to the last place shown: degrees, minutes, seconds or their decimals.
            double unit = precision <= 0 ? 3600 : precision <= 2 ? 60 : 1;
            double seconds = precision > 4 ? Math.Round(Math.Abs(angle) * 3600, precision - 4) : Math.Round(Math.Abs(angle) * 3600 / unit) * unit;
            int degrees = (int)Math.Floor(seconds / 3600);
            int minutes = (int)Math.Floor((seconds - degrees * 3600) / 60);
            seconds = seconds - degrees * 3600 - minutes * 60;

            if (format == AeccFormatType.aeccFormatDecimalDegreeMinuteSecond)
            {
                return sign + (degrees + minutes / 100.0 + seconds / 10000.0).ToString("F" + Math.Max(0, precision));
            }
            string space = format == AeccFormatType.aeccFormatDegreeMinuteSecondSpaced ? " " : "";
            string text = sign + degrees + "°";
            if (precision >= 1)
            {
                text += space + minutes + "'";
            }
            if (precision >= 3)
            {
                text += space + seconds.ToString("F" + Math.Max(0, precision - 4)) + "\"";
            }
            return text;
        }
    }
}
