// Stand-in for the CAD host's geometry library (Autodesk.AutoCAD.Geometry): plain points, vectors,
// planes and the tolerance, with the members the plug-in calls.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }

        public double X { get; }
        public double Y { get; }

        public double GetDistanceTo(Point2d point) => Math.Sqrt((point.X - X) * (point.X - X) + (point.Y - Y) * (point.Y - Y));
        public Vector2d GetVectorTo(Point2d point) => new Vector2d(point.X - X, point.Y - Y);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        /// <summary>The point of a plane at the given plane coordinates.</summary>
        public Point3d(Plane plane, Point2d point)
            : this(plane.Origin.X + plane.UAxis.X * point.X + plane.VAxis.X * point.Y,
                   plane.Origin.Y + plane.UAxis.Y * point.X + plane.VAxis.Y * point.Y,
                   plane.Origin.Z + plane.UAxis.Z * point.X + plane.VAxis.Z * point.Y) { }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Vector3d GetVectorTo(Point3d point) => new Vector3d(point.X - X, point.Y - Y, point.Z - Z);
        public double DistanceTo(Point3d point) => GetVectorTo(point).Length;
        public double[] ToArray() => new[] { X, Y, Z };

        /// <summary>The plane coordinates of this point projected onto the plane.</summary>
        public Point2d Convert2d(Plane plane)
        {
            Vector3d v = plane.Origin.GetVectorTo(this);
            return new Point2d(v.DotProduct(plane.UAxis), v.DotProduct(plane.VAxis));
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
    }

    public struct Vector2d
    {
        public Vector2d(double x, double y) { X = x; Y = y; }

        public double X { get; }
        public double Y { get; }
        public double Length => Math.Sqrt(X * X + Y * Y);

        /// <summary>Counter-clockwise from the X axis, from 0 to 2π.</summary>
        public double Angle
        {
            get
            {
                double a = Math.Atan2(Y, X);
                return a < 0 ? a + 2 * Math.PI : a;
            }
        }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public Vector3d GetNormal() => this * (1.0 / Length);

        /// <summary>
        /// The angle of this vector projected onto the plane, from the plane's X axis counter-clockwise
        /// about its normal, from 0 to 2π.
        /// </summary>
        public double AngleOnPlane(Plane plane)
        {
            double a = Math.Atan2(DotProduct(plane.VAxis), DotProduct(plane.UAxis));
            return a < 0 ? a + 2 * Math.PI : a;
        }

        public static Vector3d operator *(Vector3d v, double s) => new Vector3d(v.X * s, v.Y * s, v.Z * s);
    }

    public class Plane
    {
        public Plane(Point3d origin, Vector3d normal)
        {
            Origin = origin;
            Normal = normal.GetNormal();
            // The plane's X axis follows the arbitrary axis rule, so the XY plane keeps X and Y.
            Vector3d world = Math.Abs(Normal.X) < 1.0 / 64 && Math.Abs(Normal.Y) < 1.0 / 64 ? new Vector3d(0, 1, 0) : Vector3d.ZAxis;
            UAxis = world.CrossProduct(Normal).GetNormal();
            VAxis = Normal.CrossProduct(UAxis);
        }

        public Point3d Origin { get; }
        public Vector3d Normal { get; }
        internal Vector3d UAxis { get; }
        internal Vector3d VAxis { get; }
    }

    /// <summary>The host's tolerance: how near two points are to be the same point.</summary>
    public class Tolerance
    {
        public static Tolerance Global { get; } = new Tolerance();
        public double EqualPoint => 1e-10;
    }
}
