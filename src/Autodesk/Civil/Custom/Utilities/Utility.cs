using System;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.Custom.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// The point at the distance from the point in the direction of the angle, counter-clockwise
        /// from east in radians, as CalculationUtilities.GetAngleFromPoints gives it.
        /// </summary>
        public static Point3d PolarPoint(Point3d point, double angle, double distance)
        {
            return new Point3d(point.X + distance * Math.Cos(angle), point.Y + distance * Math.Sin(angle), point.Z);
        }
    }
}
