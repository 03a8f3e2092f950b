using System;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Angles and directions of the stakeout reports, in radians.
    /// </summary>
    public static class Calc
    {
        /// <summary>
        /// The direction from the first point to the second, clockwise from north, from 0 to 2π:
        /// due east gives π/2.
        /// </summary>
        public static double Azimuth(Point2d from, Point2d to)
        {
            return Normalize(Math.Atan2(to.X - from.X, to.Y - from.Y));
        }

        /// <summary>
        /// The angle at the vertex from the backsight to the target, from 0 to 2π. Type 0 is the
        /// turned angle clockwise (+), 1 counter-clockwise (-); types 2 and 3 are the deflection,
        /// measured the same two ways from the backsight line produced beyond the vertex.
        /// </summary>
        public static double AngleRadians(Point2d vertex, Point2d backsight, Point2d target, uint type)
        {
            double angle = Azimuth(vertex, target) - Azimuth(vertex, backsight);
            if (type == 2 || type == 3)
            {
                angle -= Math.PI;
            }
            if (type == 1 || type == 3)
            {
                angle = -angle;
            }
            return Normalize(angle);
        }

        private static double Normalize(double angle)
        {
            return ((angle % (2 * Math.PI)) + 2 * Math.PI) % (2 * Math.PI);
        }
    }
}
