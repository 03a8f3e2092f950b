// Stand-in for the civil host's profile design criteria (Autodesk.Civil.DatabaseServices): what a
// curve's <PVI> element says of the criteria it is designed to (HighestDesignSpeed,
// MinimumKValueHSD, MinimumKValuePSD, MinimumKValueSSD), and the sight distances the curve gives,
// found from its geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class ProfileParabolaSymmetric
    {
        private static readonly string[] s_criteria = { "HighestDesignSpeed", "MinimumKValueHSD", "MinimumKValuePSD", "MinimumKValueSSD" };
        private readonly Dictionary<string, double> m_criteria = new Dictionary<string, double>();

        /// <summary>The design speed of the criteria; 0 where the curve has none.</summary>
        public double HighestDesignSpeed => m_criteria.ContainsKey("HighestDesignSpeed") ? m_criteria["HighestDesignSpeed"] : 0;
        public double MinimumKValueHSD => Criterion("MinimumKValueHSD");
        public double MinimumKValuePSD => Criterion("MinimumKValuePSD");
        public double MinimumKValueSSD => Criterion("MinimumKValueSSD");

        private double Criterion(string name)
        {
            double value;
            if (!m_criteria.TryGetValue(name, out value))
                throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable, "The curve has no criterion " + name);
            return value;
        }

        partial void ReadCriteria(XElement pvi)
        {
            foreach (string name in s_criteria.Where(n => pvi.Attribute(n) != null))
                m_criteria[name] = (double)pvi.Attribute(name);
        }

        partial void WriteCriteria(List<XAttribute> attributes)
        {
            attributes.AddRange(m_criteria.Select(c => new XAttribute(c.Key, c.Value)));
        }

        /// <summary>
        /// How far the headlights light the road through a sag: the beam leaves the car at the height
        /// and at the angle (radians) above the car's grade, and reaches the distance ahead where it
        /// meets the road; the least over the car's places on the curve.
        /// </summary>
        public double GetHeadlightSightDistance(double headlightAngle, double headlightHeight)
        {
            return Least(p => Reach(d => RoadAt(p + d) - RoadAt(p) - (GradeAt(p) + Math.Tan(headlightAngle)) * d, headlightHeight));
        }

        public double GetPassingSightDistance(double eyeHeight, double objectHeight) => SightDistance(eyeHeight, objectHeight);

        public double GetStoppingSightDistance(double eyeHeight, double objectHeight) => SightDistance(eyeHeight, objectHeight);

        // Over a crest, the shortest lines of sight touch the road at a point of the curve: the eye
        // is where the line is the eye height above the road behind that point, the object where it
        // is the object height above the road ahead. The least such length over the curve's points.
        private double SightDistance(double eyeHeight, double objectHeight)
        {
            return Least(t => Reach(d => BelowTangent(t, t - d), eyeHeight) + Reach(d => BelowTangent(t, t + d), objectHeight));
        }

        // How far the road at the station lies below the road's tangent at the point t.
        private double BelowTangent(double t, double station) => RoadAt(t) + GradeAt(t) * (station - t) - RoadAt(station);

        // The road through the curve, and on its grades in and out beyond it.
        private double RoadAt(double station)
        {
            if (station < StartStation)
                return ElevationAt(StartStation) + GradeIn * (station - StartStation);
            if (station > EndStation)
                return ElevationAt(EndStation) + GradeOut * (station - EndStation);
            return ElevationAt(station);
        }

        private double GradeAt(double station) => GradeIn + GradeChange * Math.Max(0, Math.Min(1, (station - StartStation) / Length));

        // The least value over the curve's stations of a distance that falls, then rises.
        private double Least(Func<double, double> distance)
        {
            double a = StartStation, b = EndStation;
            for (int i = 0; i < 100; i++)
            {
                double m1 = a + (b - a) / 3, m2 = b - (b - a) / 3;
                if (distance(m1) <= distance(m2))
                    b = m2;
                else
                    a = m1;
            }
            double least = distance((a + b) / 2);
            if (double.IsInfinity(least))
                throw new AcRx.Exception(AcRx.ErrorStatus.NotApplicable, "The line of sight doesn't meet the road");
            return least;
        }

        // The distance at which a rise that starts at 0 and bends upward first reaches the height;
        // infinite where it never does.
        private static double Reach(Func<double, double> rise, double height)
        {
            double low = 0, high = 1;
            while (rise(high) < height)
            {
                low = high;
                high *= 2;
                if (high > 1e9)
                    return double.PositiveInfinity;
            }
            for (int i = 0; i < 100; i++)
            {
                double middle = (low + high) / 2;
                if (rise(middle) < height)
                    low = middle;
                else
                    high = middle;
            }
            return (low + high) / 2;
        }
    }
}
