// Stand-in for the CAD host's spline-fit polylines (Autodesk.AutoCAD.DatabaseServices): 2D and 3D
// polylines whose type says a quadratic or cubic B-spline is fit to their vertices, that spline,
// and the polyline of straight segments that follows it.
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Poly3dType
    {
        SimplePoly,
        QuadSplinePoly,
        CubicSplinePoly
    }

    public enum Poly2dType
    {
        SimplePoly,
        FitCurvePoly,
        QuadSplinePoly,
        CubicSplinePoly
    }

    public partial class Polyline3d
    {
        public Poly3dType PolyType { get; set; }

        /// <summary>The B-spline its vertices frame, quadratic or cubic as its type says.</summary>
        public Spline Spline => new Spline(Polyline.Parse(Vertices), PolyType == Poly3dType.QuadSplinePoly ? 2 : 3);
    }

    /// <summary>A 2D polyline: its vertices as x,y pairs separated by spaces.</summary>
    public partial class Polyline2d : Curve
    {
        public string Vertices { get; set; } = string.Empty;
        public Poly2dType PolyType { get; set; }

        public Spline Spline => new Spline(Polyline.Parse(Vertices), PolyType == Poly2dType.QuadSplinePoly ? 2 : 3);
    }

    /// <summary>A clamped uniform B-spline on its control points: it starts at the first and ends at the last.</summary>
    public class Spline
    {
        private readonly Point3d[] m_points;
        private readonly int m_degree;
        private readonly double[] m_knots;

        internal Spline(Point3d[] controlPoints, int degree)
        {
            m_points = controlPoints;
            m_degree = Math.Min(degree, controlPoints.Length - 1);
            int spans = m_points.Length - m_degree;
            m_knots = Enumerable.Range(0, m_points.Length + m_degree + 1).Select(i => (double)Math.Min(Math.Max(i - m_degree, 0), spans)).ToArray();
        }

        /// <summary>A 3D polyline through the spline's points at that many steps between knots.</summary>
        public Curve ToPolylineWithPrecision(int precision)
        {
            int spans = m_points.Length - m_degree;
            return new Polyline3d
            {
                Vertices = string.Join(" ", Enumerable.Range(0, spans * precision + 1).Select(i => At((double)i / precision))
                    .Select(p => string.Join(",", new[] { p.X, p.Y, p.Z }.Select(c => c.ToString("R", CultureInfo.InvariantCulture)))))
            };
        }

        // De Boor's algorithm.
        private Point3d At(double t)
        {
            int k = Math.Min(Math.Max(Array.FindLastIndex(m_knots, u => u <= t), m_degree), m_points.Length - 1);
            Point3d[] d = m_points.Skip(k - m_degree).Take(m_degree + 1).ToArray();
            for (int r = 1; r <= m_degree; r++)
            {
                for (int j = m_degree; j >= r; j--)
                {
                    double a = (t - m_knots[j + k - m_degree]) / (m_knots[j + 1 + k - r] - m_knots[j + k - m_degree]);
                    d[j] = new Point3d((1 - a) * d[j - 1].X + a * d[j].X, (1 - a) * d[j - 1].Y + a * d[j].Y, (1 - a) * d[j - 1].Z + a * d[j].Z);
                }
            }
            return d[m_degree];
        }
    }
}
