/*
 * Writes small INP networks whose answers can be worked out by hand, solves them with BuildFromInp
 * and Calc, and compares flows, demands, heads and pressures with the Hazen-Williams formula
 * within a relative tolerance.
 */
using System;
using System.IO;
using Hydro.MapView;
using Xunit;

namespace Hydro.MapUI.Tests
{
    // Networks whose answer is known by hand, read and solved by the product's BuildFromInp + Calc.
    public class EpanetTests
    {
        // Hazen-Williams head loss (m) for a flow q (L/s), length l (m), diameter d (mm).
        internal static double HwLoss(double q, double l, double d, double c) =>
            10.67 * l * Math.Pow(q / 1000, 1.852) / (Math.Pow(c, 1.852) * Math.Pow(d / 1000, 4.871));

        /// <summary>
        /// The GUID name keeps concurrent runs from sharing a file. finally removes the file even
        /// when parsing or solving throws.
        /// </summary>
        private static MapViewNetWork Solve(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "epanet-test-" + Guid.NewGuid().ToString("N") + ".inp");
            File.WriteAllText(path, text);
            var net = new MapViewNetWork();
            try { net.BuildFromInp(path); net.Calc(path, null); }
            finally { File.Delete(path); }
            return net;
        }

        /// <summary>
        /// The tolerance is a fraction of |expected|, so an expected value of 0 needs an exact
        /// match.
        /// </summary>
        internal static void AssertRel(double expected, double actual, double tolerance = 0.01) =>
            Assert.True(Math.Abs(actual - expected) <= tolerance * Math.Abs(expected),
                $"expected {expected}, got {actual}");

        [Fact]
        public void SinglePipeBetweenTwoReservoirsCarriesHazenWilliamsFlow()
        {
            var net = Solve(@"
[RESERVOIRS]
 R1   50
 R2   40
[PIPES]
 P1  R1    R2    1000   200      100       0         Open
[OPTIONS]
 Units     LPS
 Headloss  H-W
[END]
");
            double h = 10, c = 100, d = 0.2, l = 1000;
            // Inverts HwLoss for flow with a 10 m head difference, giving about 34 L/s.
            double expected = Math.Pow(h * Math.Pow(c, 1.852) * Math.Pow(d, 4.871) / (10.67 * l), 1 / 1.852) * 1000; // L/s

            AssertRel(expected, net.Links.Find(x => x.ID == "P1").EN_FLOW, 0.005);
            // The supplying reservoir shows a negative demand and the receiving one a positive
            // demand.
            AssertRel(-expected, net.Nodes.Find(n => n.ID == "R1").EN_DEMAND, 0.005);
            AssertRel(expected, net.Nodes.Find(n => n.ID == "R2").EN_DEMAND, 0.005);
        }

        [Fact]
        public void BranchedNetworkBalancesMassAndHeadLosses()
        {
            var net = Solve(@"
[JUNCTIONS]
 J1  10    5
 J2  12    3
 J3  8     2
[RESERVOIRS]
 R1  60
[PIPES]
;ID  Node1 Node2 Length Diameter Roughness MinorLoss Status
 P1  R1    J1    500    150      120       0         Open
 P2  J1    J2    300    100      110       2         Open
 P3  J1    J3    400    100      130       0         Open
[OPTIONS]
 Units     LPS
 Headloss  H-W
[END]
");
            Func<string, Hydro.Core.Model.NodeCalcModel> node = id => net.Nodes.Find(n => n.ID == id);
            Func<string, float> flow = id => net.Links.Find(x => x.ID == id).EN_FLOW;

            // Total junction demand is 5 + 3 + 2 = 10 L/s, all of it through P1.
            AssertRel(-10, node("R1").EN_DEMAND, 0.001);
            AssertRel(10, flow("P1"), 0.001);
            AssertRel(3, flow("P2"), 0.001);
            AssertRel(2, flow("P3"), 0.001);

            double hR1 = node("R1").EN_HEAD, hJ1 = node("J1").EN_HEAD, hJ2 = node("J2").EN_HEAD, hJ3 = node("J3").EN_HEAD;
            Assert.Equal(60, hR1, 3);
            AssertRel(HwLoss(10, 500, 150, 120), hR1 - hJ1, 0.01);
            // 3 L/s in a 100 mm pipe is about 0.38 m/s, so K = 2 adds about 0.015 m.
            double v = 0.003 / (Math.PI * 0.1 * 0.1 / 4); // m/s in P2, minor loss K = 2
            AssertRel(HwLoss(3, 300, 100, 110) + 2 * v * v / (2 * 9.81), hJ1 - hJ2, 0.01);
            AssertRel(HwLoss(2, 400, 100, 130), hJ1 - hJ3, 0.01);

            // Pressure is head minus J1's 10 m elevation.
            Assert.Equal(hJ1 - 10, node("J1").EN_PRESSURE, 3);
        }
    }
}
