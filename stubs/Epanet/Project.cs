// Stand-in for the EPANET hydraulic toolkit. This is NOT the real EPANET toolkit;
// it was written for this project because the real toolkit is not available here.
//
// What it solves: steady-state hydraulics by the global gradient (Todini-Pilati) method.
// - Pipes use the Hazen-Williams head loss plus a minor loss K*v^2/2g.
// - CLOSED links carry no flow.
// - Reservoirs and tanks are fixed heads (tank head = elevation + initial level).
// - Junctions take their base demand (patterns are ignored).
// - Valves and pumps are solved as open links with their minor loss only; this is a
//   plain stand-in for pump curves and valve settings, which are not modelled.
// Units: LPS only (flows L/s, lengths m, diameters mm, heads m, velocities m/s).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Epanet
{
    public enum NodeValue { Elevation, Demand, Head, Pressure }

    public enum LinkValue { Flow, Velocity, HeadLoss }

    public sealed class Project
    {
        private enum LinkKind { Pipe, Valve, Pump }

        private sealed class Node
        {
            public double Elevation, Demand, Head = double.NaN, NetInflow;
            public bool Fixed;
        }

        private sealed class Link
        {
            public int From, To;
            public LinkKind Kind;
            public double Length, Diameter, Roughness, MinorLoss; // m, mm, C, K
            public bool Closed;
            public double Flow = double.NaN; // m3/s
        }

        private const double G = 9.81;
        private readonly Dictionary<string, int> nodeIds = new Dictionary<string, int>(StringComparer.Ordinal);
        private readonly Dictionary<string, int> linkIds = new Dictionary<string, int>(StringComparer.Ordinal);
        private readonly List<Node> nodes = new List<Node>();
        private readonly List<Link> links = new List<Link>();
        private bool solved;

        private Project() { }

        public static Project Open(string inpPath)
        {
            var sections = new Dictionary<string, List<(int Line, string[] Tokens)>>(StringComparer.OrdinalIgnoreCase);
            List<(int, string[])> current = null;
            int lineNo = 0;
            foreach (var raw in File.ReadAllLines(inpPath))
            {
                lineNo++;
                int semi = raw.IndexOf(';');
                var line = (semi >= 0 ? raw.Substring(0, semi) : raw).Trim();
                if (line.Length == 0) continue;
                if (line.StartsWith("["))
                {
                    int close = line.IndexOf(']');
                    if (close < 0) throw new FormatException($"Line {lineNo}: bad section header '{line}'.");
                    var name = line.Substring(1, close - 1).Trim();
                    if (!sections.TryGetValue(name, out current)) sections[name] = current = new List<(int, string[])>();
                    continue;
                }
                current?.Add((lineNo, line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
            }

            List<(int Line, string[] Tokens)> Section(string name) =>
                sections.TryGetValue(name, out var list) ? list : new List<(int, string[])>();

            // Only Units and Headloss in [OPTIONS] are checked here. The EPANET toolkit also
            // applies options such as Trials, Accuracy and Demand Multiplier, and reads sections
            // this stub skips, such as [DEMANDS], [EMITTERS] and [CONTROLS].
            foreach (var (ln, t) in Section("OPTIONS"))
            {
                if (t.Length < 2) continue;
                if (t[0].Equals("Units", StringComparison.OrdinalIgnoreCase) && !t[1].Equals("LPS", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException($"Line {ln}: only LPS units are supported, not '{t[1]}'.");
                if (t[0].Equals("Headloss", StringComparison.OrdinalIgnoreCase) && !t[1].Equals("H-W", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException($"Line {ln}: only H-W head loss is supported, not '{t[1]}'.");
            }

            var p = new Project();
            foreach (var (ln, t) in Section("JUNCTIONS"))
            {
                Need(t, 2, ln);
                p.AddNode(t[0], ln, new Node { Elevation = Num(t[1], ln), Demand = t.Length > 2 ? Num(t[2], ln) : 0 });
            }
            foreach (var (ln, t) in Section("RESERVOIRS"))
            {
                Need(t, 2, ln);
                double head = Num(t[1], ln);
                p.AddNode(t[0], ln, new Node { Elevation = head, Head = head, Fixed = true });
            }
            foreach (var (ln, t) in Section("TANKS"))
            {
                Need(t, 7, ln);
                for (int i = 3; i <= 6; i++) Num(t[i], ln);
                double elev = Num(t[1], ln);
                p.AddNode(t[0], ln, new Node { Elevation = elev, Head = elev + Num(t[2], ln), Fixed = true });
            }
            foreach (var (ln, t) in Section("PIPES"))
            {
                Need(t, 6, ln);
                var link = p.NewLink(t, ln, LinkKind.Pipe);
                link.Length = Num(t[3], ln);
                link.Diameter = Num(t[4], ln);
                link.Roughness = Num(t[5], ln);
                link.MinorLoss = t.Length > 6 ? Num(t[6], ln) : 0;
                if (t.Length > 7)
                {
                    var s = t[7].ToUpperInvariant();
                    if (s != "OPEN" && s != "CLOSED" && s != "CV") throw new FormatException($"Line {ln}: bad pipe status '{t[7]}'.");
                    // CV is accepted but solved as an ordinary open pipe. EPANET lets a CV pipe
                    // carry flow in one direction only.
                    link.Closed = s == "CLOSED";
                }
                if (link.Length <= 0 || link.Diameter <= 0 || link.Roughness <= 0)
                    throw new FormatException($"Line {ln}: pipe length, diameter and roughness must be positive.");
            }
            foreach (var (ln, t) in Section("VALVES"))
            {
                Need(t, 6, ln);
                var link = p.NewLink(t, ln, LinkKind.Valve);
                link.Diameter = Num(t[3], ln);
                link.MinorLoss = t.Length > 6 ? Num(t[6], ln) : 0;
                if (link.Diameter <= 0) throw new FormatException($"Line {ln}: valve diameter must be positive.");
            }
            foreach (var (ln, t) in Section("PUMPS"))
            {
                Need(t, 3, ln);
                p.NewLink(t, ln, LinkKind.Pump);
            }
            foreach (var (ln, t) in Section("STATUS"))
            {
                Need(t, 2, ln);
                var s = t[1].ToUpperInvariant();
                // A status such as ACTIVE or a numeric setting is skipped in this stub. EPANET
                // applies it to the link.
                if (s != "OPEN" && s != "CLOSED") continue;
                if (!p.linkIds.TryGetValue(t[0], out int li)) throw new FormatException($"Line {ln}: unknown link '{t[0]}'.");
                p.links[li].Closed = s == "CLOSED";
            }
            return p;
        }

        public void SolveH()
        {
            int n = nodes.Count;
            // Junctions reached from a fixed-head node through open links.
            var reached = new bool[n];
            var stack = new Stack<int>();
            for (int i = 0; i < n; i++) if (nodes[i].Fixed) { reached[i] = true; stack.Push(i); }
            while (stack.Count > 0)
            {
                int k = stack.Pop();
                foreach (var l in links)
                {
                    if (l.Closed || (l.From != k && l.To != k)) continue;
                    int o = l.From == k ? l.To : l.From;
                    if (!reached[o]) { reached[o] = true; stack.Push(o); }
                }
            }

            var row = new int[n];
            int m = 0;
            for (int i = 0; i < n; i++) row[i] = !nodes[i].Fixed && reached[i] ? m++ : -1;
            var active = new List<Link>();
            foreach (var l in links)
            {
                l.Flow = 0;
                if (l.Closed || !reached[l.From]) continue;
                active.Add(l);
                l.Flow = l.Kind == LinkKind.Pump ? 0.001 : 0.3 * Area(l);
            }

            var head = new double[n];
            for (int i = 0; i < n; i++) head[i] = nodes[i].Fixed ? nodes[i].Head : 0;
            var pv = new double[active.Count];
            var yv = new double[active.Count];
            for (int iter = 1; ; iter++)
            {
                var a = new double[m, m];
                var f = new double[m];
                for (int i = 0; i < n; i++) if (row[i] >= 0) f[row[i]] = -nodes[i].Demand / 1000.0;
                for (int i = 0; i < active.Count; i++)
                {
                    var l = active[i];
                    Coefficients(l, out double r, out double mk);
                    double q = l.Flow, aq = Math.Abs(q), aqf = Math.Max(aq, 1e-6);
                    double g = Math.Max(1.852 * r * Math.Pow(aqf, 0.852) + 2 * mk * aqf, 1e-7);
                    double h = r * Math.Pow(aq, 1.852) * Math.Sign(q) + mk * aq * q;
                    double pp = pv[i] = 1 / g, y = yv[i] = pp * h;
                    int ra = row[l.From], rb = row[l.To];
                    if (ra >= 0) { a[ra, ra] += pp; f[ra] -= q - y; if (rb < 0) f[ra] += pp * head[l.To]; }
                    if (rb >= 0) { a[rb, rb] += pp; f[rb] += q - y; if (ra < 0) f[rb] += pp * head[l.From]; }
                    if (ra >= 0 && rb >= 0) { a[ra, rb] -= pp; a[rb, ra] -= pp; }
                }
                var x = Solve(a, f);
                for (int i = 0; i < n; i++) if (row[i] >= 0) head[i] = x[row[i]];

                double sumDq = 0, sumQ = 0;
                for (int i = 0; i < active.Count; i++)
                {
                    var l = active[i];
                    double q = l.Flow - yv[i] + pv[i] * (head[l.From] - head[l.To]);
                    sumDq += Math.Abs(q - l.Flow);
                    sumQ += Math.Abs(q);
                    l.Flow = q;
                }
                if (sumDq <= 0.001 * sumQ) break;
                if (iter >= 200) throw new InvalidOperationException("not converged");
            }

            for (int i = 0; i < n; i++)
            {
                nodes[i].Head = nodes[i].Fixed ? nodes[i].Head : row[i] >= 0 ? head[i] : double.NaN;
                nodes[i].NetInflow = 0;
            }
            foreach (var l in links)
            {
                nodes[l.From].NetInflow -= l.Flow;
                nodes[l.To].NetInflow += l.Flow;
            }
            solved = true;
        }

        public float GetNodeValue(string id, NodeValue value)
        {
            if (id == null || !nodeIds.TryGetValue(id, out int i)) throw new KeyNotFoundException($"Unknown node '{id}'.");
            var nd = nodes[i];
            switch (value)
            {
                case NodeValue.Elevation: return (float)nd.Elevation;
                case NodeValue.Demand: return (float)(nd.Fixed ? (solved ? nd.NetInflow * 1000 : double.NaN) : nd.Demand);
                case NodeValue.Head: return solved ? (float)nd.Head : float.NaN;
                case NodeValue.Pressure: return solved ? (float)(nd.Head - nd.Elevation) : float.NaN;
                default: throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        public float GetLinkValue(string id, LinkValue value)
        {
            if (id == null || !linkIds.TryGetValue(id, out int i)) throw new KeyNotFoundException($"Unknown link '{id}'.");
            var l = links[i];
            if (!solved) return float.NaN;
            switch (value)
            {
                case LinkValue.Flow: return (float)(l.Flow * 1000);
                case LinkValue.Velocity: return l.Kind == LinkKind.Pump ? 0f : (float)(Math.Abs(l.Flow) / Area(l));
                case LinkValue.HeadLoss: return (float)(nodes[l.From].Head - nodes[l.To].Head);
                default: throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        private static double Area(Link l) => Math.PI * Math.Pow(l.Diameter / 1000, 2) / 4;

        private static void Coefficients(Link l, out double r, out double m)
        {
            double d = l.Diameter / 1000;
            r = l.Kind == LinkKind.Pipe ? 10.67 * l.Length / (Math.Pow(l.Roughness, 1.852) * Math.Pow(d, 4.871)) : 0;
            m = l.Kind == LinkKind.Pump ? 0 : l.MinorLoss * 8 / (Math.PI * Math.PI * G * Math.Pow(d, 4));
        }

        // Gaussian elimination with partial pivoting.
        private static double[] Solve(double[,] a, double[] b)
        {
            int n = b.Length;
            for (int c = 0; c < n; c++)
            {
                int piv = c;
                for (int r = c + 1; r < n; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[piv, c])) piv = r;
                if (a[piv, c] == 0) throw new InvalidOperationException("singular system");
                if (piv != c)
                {
                    for (int k = 0; k < n; k++) { var t = a[c, k]; a[c, k] = a[piv, k]; a[piv, k] = t; }
                    var tb = b[c]; b[c] = b[piv]; b[piv] = tb;
                }
                for (int r = c + 1; r < n; r++)
                {
                    double factor = a[r, c] / a[c, c];
                    if (factor == 0) continue;
                    for (int k = c; k < n; k++) a[r, k] -= factor * a[c, k];
                    b[r] -= factor * b[c];
                }
            }
            var x = new double[n];
            for (int r = n - 1; r >= 0; r--)
            {
                double s = b[r];
                for (int k = r + 1; k < n; k++) s -= a[r, k] * x[k];
                x[r] = s / a[r, r];
            }
            return x;
        }

        private void AddNode(string id, int ln, Node node)
        {
            if (nodeIds.ContainsKey(id)) throw new FormatException($"Line {ln}: duplicate node '{id}'.");
            nodeIds[id] = nodes.Count;
            nodes.Add(node);
        }

        private Link NewLink(string[] t, int ln, LinkKind kind)
        {
            if (linkIds.ContainsKey(t[0])) throw new FormatException($"Line {ln}: duplicate link '{t[0]}'.");
            if (!nodeIds.TryGetValue(t[1], out int a)) throw new FormatException($"Line {ln}: unknown node '{t[1]}'.");
            if (!nodeIds.TryGetValue(t[2], out int b)) throw new FormatException($"Line {ln}: unknown node '{t[2]}'.");
            var link = new Link { From = a, To = b, Kind = kind };
            linkIds[t[0]] = links.Count;
            links.Add(link);
            return link;
        }

        private static void Need(string[] t, int count, int ln)
        {
            if (t.Length < count) throw new FormatException($"Line {ln}: expected at least {count} fields, got {t.Length}.");
        }

        private static double Num(string s, int ln)
        {
            if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double v))
                throw new FormatException($"Line {ln}: '{s}' is not a number.");
            return v;
        }
    }
}
