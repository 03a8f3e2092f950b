/*
 * Compares doubles as equal when they differ by strictly less than the tolerance, for xUnit's
 * collection and value asserts.
 */
using System;
using System.Collections.Generic;

namespace Tests
{
    /// <summary>Numbers equal within a tolerance (1e-9 unless given).</summary>
    class Close : IEqualityComparer<double>
    {
        private readonly double m_tolerance;

        public Close(double tolerance = 1e-9) { m_tolerance = tolerance; }

        public bool Equals(double x, double y) => Math.Abs(x - y) < m_tolerance;
        /// <summary>
        /// Every value hashes to 0, so a hashing container must call Equals to compare any two
        /// values.
        /// </summary>
        public int GetHashCode(double obj) => 0;
    }
}
