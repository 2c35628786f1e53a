using System;
using System.IO;
using Epanet;
using Xunit;

namespace Hydro.MapUI.Tests
{
    public class EpanetTests
    {
        private const double G = 9.81;

        // Hazen-Williams head loss (m) for a flow q (L/s), length l (m), diameter d (mm).
        private static double HwLoss(double q, double l, double d, double c) =>
            10.67 * l * Math.Pow(q / 1000, 1.852) / (Math.Pow(c, 1.852) * Math.Pow(d / 1000, 4.871));

        // Minor loss K*v^2/2g (m) for a flow q (L/s) in a diameter d (mm).
        private static double MinorLoss(double q, double d, double k)
        {
            double v = q / 1000 / (Math.PI * Math.Pow(d / 1000, 2) / 4);
            return k * v * v / (2 * G);
        }

        private static Project OpenInp(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "epanet-test-" + Guid.NewGuid().ToString("N") + ".inp");
            File.WriteAllText(path, text);
            try { return Project.Open(path); }
            finally { File.Delete(path); }
        }

        private static void AssertRel(double expected, double actual, double tolerance) =>
            Assert.True(Math.Abs(actual - expected) <= tolerance * Math.Abs(expected),
                $"expected {expected}, got {actual} (tolerance {tolerance:P1})");

        [Fact]
        public void SinglePipeBetweenTwoReservoirsCarriesHazenWilliamsFlow()
        {
            var project = OpenInp(@"
[TITLE]
Two reservoirs, one pipe
[RESERVOIRS]
;ID   Head
 R1   50
 R2   40
[PIPES]
;ID  Node1 Node2 Length Diameter Roughness MinorLoss Status
 P1  R1    R2    1000   200      100       0         Open
[OPTIONS]
 Units     LPS
 Headloss  H-W
[END]
");
            project.SolveH();

            double h = 10, c = 100, d = 0.2, l = 1000;
            double expected = Math.Pow(h * Math.Pow(c, 1.852) * Math.Pow(d, 4.871) / (10.67 * l), 1 / 1.852) * 1000; // L/s

            AssertRel(expected, project.GetLinkValue("P1", LinkValue.Flow), 0.005);
            AssertRel(-expected, project.GetNodeValue("R1", NodeValue.Demand), 0.005);
            AssertRel(expected, project.GetNodeValue("R2", NodeValue.Demand), 0.005);
        }

        [Fact]
        public void BranchedNetworkBalancesMassAndHeadLosses()
        {
            var project = OpenInp(@"
[JUNCTIONS]
;ID  Elev  Demand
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
            project.SolveH();

            AssertRel(-10, project.GetNodeValue("R1", NodeValue.Demand), 0.001);
            AssertRel(10, project.GetLinkValue("P1", LinkValue.Flow), 0.001);
            AssertRel(3, project.GetLinkValue("P2", LinkValue.Flow), 0.001);
            AssertRel(2, project.GetLinkValue("P3", LinkValue.Flow), 0.001);

            double hR1 = project.GetNodeValue("R1", NodeValue.Head);
            double hJ1 = project.GetNodeValue("J1", NodeValue.Head);
            double hJ2 = project.GetNodeValue("J2", NodeValue.Head);
            double hJ3 = project.GetNodeValue("J3", NodeValue.Head);
            Assert.Equal(60, hR1, 3);
            AssertRel(HwLoss(10, 500, 150, 120), hR1 - hJ1, 0.01);
            AssertRel(HwLoss(3, 300, 100, 110) + MinorLoss(3, 100, 2), hJ1 - hJ2, 0.01);
            AssertRel(HwLoss(2, 400, 100, 130), hJ1 - hJ3, 0.01);

            Assert.Equal(hJ1 - 10, project.GetNodeValue("J1", NodeValue.Pressure), 3);
        }
    }
}
