/*
 * Drives the line-by-direction-distance command through the host with typed answers, then checks
 * the start and end points of the lines it drew. The answers give a start point, then for each leg
 * a quadrant, bearing and distance, or the Azimuth or Points keyword; an empty answer ends the
 * command. Each drawing sets only the ambient direction unit and format the bearings are read in.
 */
using System;
using Xunit;

namespace Tests
{
    public class LineDirectionDistanceTests
    {
        static string Drawing(string unit, string format) =>
            $"<Drawing><AmbientSettings><Direction Unit='{unit}' Format='{format}' /></AmbientSettings></Drawing>";

        [Fact]
        public void TwoBearingLegsAreChainedAndTheClosureIsPrinted()
        {
            string output;
            var lines = Host.Lines(Host.Run(Drawing("Degree", "DegreeMinuteSecond"), out output,
                "AeccCreateLineByDirectionDistance", "0,0", "1", "45", "100", "2", "45", "100", ""));

            // d is 100/√2 ≈ 70.71: the 45° NE leg from 0,0 ends at d,d, and the 45° SE leg starts
            // there and ends at 2d,0.
            double d = 100 / Math.Sqrt(2);
            Assert.Equal(2, lines.Length);
            Assert.Equal(new[] { 0, 0, 0, d, d, 0 }, lines[0], new Close());
            Assert.Equal(new[] { d, d, 0, 2 * d, 0, 0 }, lines[1], new Close());
            // Closure is the gap from 0,0 to 2d,0, about 141.42; precision is total length over
            // closure, 200 / 141.42 ≈ 1.4142.
            Assert.Contains("total length 200.0000, closure distance 141.42135623731, precision 1:1.4142", output);
        }

        // N 30d45' E typed in the drawing's direction unit and format; the bearing is checked in
        // packed d.mmss whatever the unit, so 30.75 degrees is no 75 minutes.
        [Theory]
        [InlineData("Degree", "Decimal", "30.75")]
        [InlineData("Degree", "DegreeMinuteSecond", "30.45")]
        [InlineData("Grad", "Decimal", "34.1666666667")]
        [InlineData("Radian", "Decimal", "0.5366887449")]
        public void BearingFollowsTheAmbientDirectionUnit(string unit, string format, string bearing)
        {
            string output;
            var lines = Host.Lines(Host.Run(Drawing(unit, format), out output,
                "AeccCreateLineByDirectionDistance", "0,0", "1", bearing, "100", ""));

            // Bearings count from north toward east, so N 30.75° E lies 90 − 30.75 = 59.25° from
            // the x axis.
            double a = (90 - 30.75) * Math.PI / 180;
            Assert.Single(lines);
            Assert.Equal(new[] { 0, 0, 0, 100 * Math.Cos(a), 100 * Math.Sin(a), 0 }, lines[0], new Close(1e-6));
        }

        // Quadrants 2 (SE) and 4 (NW) turn the bearing the opposite ways from the axis.
        [Theory]
        [InlineData(1, 60)]
        [InlineData(2, 300)]
        [InlineData(3, 240)]
        [InlineData(4, 120)]
        public void QuadrantSetsTheSideOfTheBearing(int quadrant, double degrees)
        {
            string output;
            var lines = Host.Lines(Host.Run(Drawing("Degree", "Decimal"), out output,
                "AeccCreateLineByDirectionDistance", "0,0", quadrant.ToString(), "30", "10", ""));

            // Quadrant 1 turns the 30° from north toward east, 60° from the x axis; 2 from south
            // toward east, 300°; 3 from south toward west, 240°; 4 from north toward west, 120°.
            double a = degrees * Math.PI / 180;
            Assert.Equal(new[] { 0, 0, 0, 10 * Math.Cos(a), 10 * Math.Sin(a), 0 }, lines[0], new Close());
        }

        [Fact]
        public void AzimuthAndPointsLegsAndAnInvalidBearingAskedAgain()
        {
            string output;
            // Neither 30.7 (seventy minutes in d.mmss) nor 90.1 (past 90 degrees) makes a leg;
            // then comes an azimuth of 30 for 10, and a direction from 0,0 to 0,-1, due south, for
            // 5.
            var lines = Host.Lines(Host.Run(Drawing("Degree", "DegreeMinuteSecond"), out output,
                "AeccCreateLineByDirectionDistance", "0,0",
                "1", "30.7", "1", "90.1",
                "Azimuth", "30", "10",
                "Points", "0,0", "0,-1", "5", ""));

            // An azimuth of 30 from north lies 60° from the x axis.
            double a = 60 * Math.PI / 180;
            Assert.Equal(2, lines.Length);
            Assert.Equal(new[] { 0, 0, 0, 10 * Math.Cos(a), 10 * Math.Sin(a), 0 }, lines[0], new Close());
            // The Points leg starts where the azimuth leg ended and runs 5 down the y axis.
            Assert.Equal(new[] { lines[0][3], lines[0][4], 0, lines[0][3], lines[0][4] - 5, 0 }, lines[1], new Close());
        }
    }
}
