/*
 * Checks the spherical point nodes by geometry rather than exact values. A lat-long grid must run
 * from pole to pole, with or without merged pole points. The Fibonacci patch must spread points
 * evenly in height, and the C# Fibonacci node over its full range must match it while narrower
 * ranges limit heights and angles. Gaussian points must lie on the sphere and repeat for the same
 * seed. Each node is created in a fresh context from Host.
 */
using System.Linq;
using _VL_Addons_Collections_.Collections.Spread.Spherical;
using Stride.Core.Mathematics;
using VL.Lib.Collections;
using Xunit;
using static Collections.Tests.Host;
using FibonacciCode = VL.Addons.Collections.Spread.Spherical.Fibonacci;

namespace Collections.Tests
{
    public class SphericalTests
    {
        /// <summary>
        /// Float error allowance for distances and heights; it is used as a double because
        /// Assert.Equal's precision overload takes one.
        /// </summary>
        const double Tolerance = 1e-5;

        static void AllAtDistance(Spread<Vector3> points, Vector3 center, float radius)
            => Assert.All(points, point => Assert.Equal(radius, Vector3.Distance(point, center), Tolerance));

        static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < Tolerance, $"{actual} is not {expected}");

        /// <summary>
        /// Compares only the Y of each point, in order, so the tests pin heights without fixing the
        /// angle around the axis.
        /// </summary>
        static void Heights(float[] expected, Spread<Vector3> points)
            => Assert.Equal(expected, points.Select(p => p.Y), (a, b) => System.Math.Abs(a - b) < Tolerance);

        static Spread<Vector3> LatLong(bool distinctOnPoles)
        {
            // Radius 1 at the origin, with 4 and 3 as the grid counts; only the pole flag varies
            // between tests.
            LatLong_ECIRAH6LNNIQGECDP7szsO.Create(NewContext()).Update(1f, Vector3.Zero, 4, 3, 1f, 1f, distinctOnPoles, out var output);
            return output;
        }

        [Fact]
        public void LatLong_PlacesRowsFromPoleToPole()
        {
            var points = LatLong(distinctOnPoles: true);

            // 6 points: the tests expect one point at each pole when the poles are distinct,
            // against 12 (4 times 3) when they are not.
            Assert.Equal(6, points.Count);
            Near(new Vector3(0, 1, 0), points[0]);
            Near(new Vector3(0, -1, 0), points[^1]);
            AllAtDistance(points, Vector3.Zero, 1f);
        }

        [Fact]
        public void LatLong_KeepsEveryColumnOnThePolesWhenNotDistinct()
        {
            Assert.Equal(12, LatLong(distinctOnPoles: false).Count);
        }

        static Spread<Vector3> FibonacciPatch(int count, float radius, Vector3 center)
        {
            Fibonacci_DaQ37Ba48BXNBlAqRcdGH0.Create(NewContext()).Update(radius, center, count, out var output);
            return output;
        }

        static Spread<Vector3> FibonacciInCode(float min, float max, float angleStart, float angleRange, int count = 5, float radius = 1f, Vector3 center = default)
        {
            FibonacciCode.Create(NewContext()).Update(radius, center, min, max, angleStart, angleRange, count, out var output);
            return output;
        }

        [Fact]
        public void FibonacciPatch_SpreadsThePointsEvenlyInHeightOnTheSphere()
        {
            var center = new Vector3(1, 0, 0);

            var points = FibonacciPatch(5, 2f, center);

            // Five points on radius 2 are spaced evenly in height: 4 divided by 4 gaps gives steps
            // of 1, from 2 down to -2. The x of the center does not move the heights. A single
            // point sits at the top, the center plus (0, 2, 0).
            Heights(new[] { 2f, 1f, 0f, -1f, -2f }, points);
            AllAtDistance(points, center, 2f);
            Near(new Vector3(1, 2, 0), Assert.Single(FibonacciPatch(1, 2f, center)));
        }

        [Fact]
        public void FibonacciCode_GivesThePatchsPointsOverTheFullRange()
        {
            var center = new Vector3(1, 0, 0);

            var points = FibonacciInCode(0f, 1f, 0f, 1f, 5, 2f, center);

            // The C# node with min 0, max 1, angle start 0 and angle range 1 must reproduce the
            // patch point for point.
            Assert.Equal(FibonacciPatch(5, 2f, center), points, (a, b) => Vector3.Distance(a, b) < Tolerance);
        }

        [Fact]
        public void FibonacciCode_LimitsTheHeightsAndTheAngles()
        {
            var upperHalf = FibonacciInCode(0f, 0.5f, 0f, 1f);
            // Max 0.5 keeps the upper half: five heights from 1 down to 0 in steps of 0.25, and a
            // single point still lands on the pole.
            Heights(new[] { 1f, 0.75f, 0.5f, 0.25f, 0f }, upperHalf);
            Heights(new[] { 1f }, FibonacciInCode(0f, 0.5f, 0f, 1f, count: 1));

            // An angle start of 0.25 with a range of 0.5 must keep all 16 points on the side where
            // x is 0 or less.
            var backHalf = FibonacciInCode(0f, 1f, 0.25f, 0.5f, count: 16);
            Assert.All(backHalf, point => Assert.True(point.X <= Tolerance, $"{point} is not on the side x <= 0"));
        }

        static Spread<Vector3> Gaussian(int seed)
        {
            // Radius 2 around (0, 1, 0), with 4 points and the seed varied by each test.
            Gaussian_Kuyki5MMU6nOIsqpingMka.Create(NewContext()).Update(2f, new Vector3(0, 1, 0), seed, 4, out var output);
            return output;
        }

        [Fact]
        public void Gaussian_PutsThePointsOnTheSphere()
        {
            var points = Gaussian(7);

            Assert.Equal(4, points.Count);
            // Although the points are drawn from a normal distribution, each must end up exactly
            // at the radius from the center.
            AllAtDistance(points, new Vector3(0, 1, 0), 2f);
        }

        [Fact]
        public void Gaussian_GivesTheSamePointsForTheSameSeed()
        {
            Assert.Equal(Gaussian(7).ToArray(), Gaussian(7).ToArray());
            // A different seed must change the points, so the seed is not ignored.
            Assert.NotEqual(Gaussian(7).ToArray(), Gaussian(8).ToArray());
        }
    }
}
