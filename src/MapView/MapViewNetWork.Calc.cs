/*
 * Hydraulic steps on the network. Calc writes the network to an INP file, opens it with the Epanet
 * wrapper, solves hydraulics and copies head, pressure, demand, flow and velocity back by ID.
 * SetNodeDemand and CalcLinkMinorLoss read those results, WaterDistribution calls Calc repeatedly
 * to settle meter demands, and getMinMax gives value ranges for colouring. CheckValidate works on
 * the topology alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hydro.Core.Model;

namespace Hydro.MapView
{
    /// <summary>
    /// 水力计算与分析：计算、局部损失、水量初分配、拓扑检查与结果范围。
    /// </summary>
    public partial class MapViewNetWork
    {
        const double g = 9.81;

        /// <summary>
        /// 把管网写入 inpPath，用 Epanet 求解稳态水力，结果写入各对象的 EN_* 字段。
        /// configPath 为计算设置文件，目前没有需要读取的设置。
        /// </summary>
        public void Calc(string inpPath, string configPath)
        {
            // 浏览模式下重复器展开出的对象不写入模板自己的文件，求解用含展开对象的临时文件。
            string solvePath = inpPath;
            if (expandedObjects.Count > 0)
            {
                // A GUID in the file name keeps repeated or concurrent runs from sharing one temp
                // file.
                solvePath = Path.Combine(Path.GetTempPath(), "calc-" + Guid.NewGuid().ToString("N") + ".inp");
                BuildToInp(solvePath, null, inpPath, false, true);
            }
            BuildToInp(inpPath);
            Epanet.Project project;
            try { project = Epanet.Project.Open(solvePath); }
            finally { if (solvePath != inpPath) File.Delete(solvePath); }
            project.SolveH();
            // Results are matched by ID, so each node and link ID must be present in the file that
            // was solved.
            foreach (var n in Nodes)
            {
                n.EN_HEAD = project.GetNodeValue(n.ID, Epanet.NodeValue.Head);
                n.EN_PRESSURE = project.GetNodeValue(n.ID, Epanet.NodeValue.Pressure);
                n.EN_DEMAND = project.GetNodeValue(n.ID, Epanet.NodeValue.Demand);
            }
            foreach (var l in Links)
            {
                l.EN_FLOW = project.GetLinkValue(l.ID, Epanet.LinkValue.Flow);
                l.EN_VELOCITY = project.GetLinkValue(l.ID, Epanet.LinkValue.Velocity);
            }
        }

        /// <summary>各节点的需水量取上次计算的 EN_DEMAND</summary>
        public void SetNodeDemand()
        {
            foreach (var n in Nodes)
                if (!float.IsNaN(n.EN_DEMAND)) n.Demand = n.EN_DEMAND;
        }

        /// <summary>
        /// 各管道的局部损失系数取为：在计算流量下局部水头损失等于沿程损失的 30%（K = 0.3·hf·2g/v²）。
        /// 没有流量的管道保持原值。
        /// </summary>
        public void CalcLinkMinorLoss()
        {
            foreach (var p in Links.OfType<PipeViewModel>())
            {
                // Pipes with no result, no flow or zero velocity are skipped; the velocity check
                // also prevents a division by zero below.
                if (float.IsNaN(p.EN_FLOW) || p.EN_FLOW == 0 || p.EN_VELOCITY == 0) continue;
                // Flow is divided by 1000 as litres per second and diameter as millimetres, giving
                // cubic metres per second and metres for the Hazen-Williams formula.
                double q = Math.Abs(p.EN_FLOW) / 1000.0, d = p.Diameter / 1000.0;
                // For example, L 100 m, Q 0.01 m³/s, C 100 and D 0.1 m give hf ≈ 3.1 m. With
                // EN_VELOCITY 1.27, K ≈ 0.3·3.1·19.62/1.61 ≈ 11.2.
                double hf = 10.67 * p.Length * Math.Pow(q, 1.852) / (Math.Pow(p.Roughness, 1.852) * Math.Pow(d, 4.871));
                p.MinorLoss = (float)(0.3 * hf * 2 * g / (p.EN_VELOCITY * p.EN_VELOCITY));
            }
        }

        public void ClearMinorLoss()
        {
            foreach (var l in Links) l.MinorLoss = 0;
        }

        /// <summary>
        /// 水量初分配：设置中每个水表的需水量先取其器具额定流量之和；再迭代 rounds 次，每次计算后按
        /// √(压力/标准压力) 折减，限制在最低流量之和与额定流量之和之间；最后再计算一次。
        /// </summary>
        public void WaterDistribution(string inpPath, string configPath, List<WaterEquivalentSettings> settings, int rounds, float standardPressure)
        {
            // Each entry keeps the node with its band: min sums the minimum flows and max sums the
            // rated flows, both multiplied by count.
            var meters = new List<(NodeCalcModel node, float min, float max)>();
            foreach (var s in settings)
            {
                var items = s.waterEquivalents.WaterEquivalentCollection;
                float max = items.Sum(w => w.RatedFlow * w.Count), min = items.Sum(w => w.MinRatedFlow * w.Count);
                foreach (var id in s.Meters)
                {
                    var node = Nodes.Find(n => n.ID == id);
                    // Meter IDs not found among the nodes are skipped. A meter listed under two
                    // settings gets two entries, and the later setting's value is the one left
                    // after each round.
                    if (node == null) continue;
                    node.Demand = max;
                    meters.Add((node, min, max));
                }
            }
            for (int i = 0; i < rounds; i++)
            {
                Calc(inpPath, configPath);
                foreach (var (node, min, max) in meters)
                {
                    // Zero, negative or NaN pressure counts as zero, so that meter drops to its
                    // minimum.
                    double p = node.EN_PRESSURE > 0 ? node.EN_PRESSURE : 0;
                    // For example, max 0.4, min 0.1, pressure 25 and standard 100 give 0.4·√0.25 =
                    // 0.2. Pressure above the standard is capped at max.
                    node.Demand = (float)Math.Max(min, Math.Min(max, max * Math.Sqrt(p / standardPressure)));
                }
            }
            // The final Calc makes the EN_* results match the last demands set in the loop. With
            // rounds 0 it still solves once, using the rated flows.
            Calc(inpPath, configPath);
        }

        /// <summary>
        /// 拓扑检查：类别名 → 有问题的对象。空字典表示通过。
        /// </summary>
        public Dictionary<string, IEnumerable<MapObject>> CheckValidate()
        {
            var result = new Dictionary<string, IEnumerable<MapObject>>();
            void Put(string name, IEnumerable<MapObject> objs)
            {
                var list = objs.ToList();
                if (list.Count > 0) result[name] = list;
            }
            // A set of the network's nodes lets the link check catch ends that point to nodes no
            // longer in the list.
            var nodes = new HashSet<NodeCalcModel>(Nodes);
            Put("孤立节点", Nodes.ViewNodes.Where(n => n.Links.Count == 0));
            Put("端点缺失的管线", Links.Where(l => l.StartNode == null || l.EndNode == null || !nodes.Contains(l.StartNode) || !nodes.Contains(l.EndNode)));
            Put("首尾相同的管线", Links.Where(l => l.StartNode != null && l.StartNode == l.EndNode));
            // Nodes and links are grouped separately, so a node and a link that share an ID are
            // not reported.
            Put("重复ID", Nodes.GroupBy(n => n.ID).Where(gr => gr.Count() > 1).SelectMany(gr => gr).Cast<MapObject>()
                .Concat(Links.GroupBy(l => l.ID).Where(gr => gr.Count() > 1).SelectMany(gr => gr)));
            var reached = new HashSet<NodeViewModel>();
            // Breadth-first search runs from every reservoir and tank along each node's links.
            // Nodes it never reaches have no path to a source.
            var queue = new Queue<NodeViewModel>(Nodes.ViewNodes.Where(n => n is ReservoirViewModel || n is TankViewModel));
            while (queue.Count > 0)
            {
                var n = queue.Dequeue();
                if (!reached.Add(n)) continue;
                foreach (var l in n.ViewLinks)
                    foreach (var m in new[] { l.StartNode, l.EndNode })
                        if (m != null && !reached.Contains(m)) queue.Enqueue(m);
            }
            Put("无水源节点", Nodes.ViewNodes.Where(n => !reached.Contains(n)));
            return result;
        }

        /// <summary>某类结果在节点（节点类型）或管线（管线类型）上的 [最小, 最大]，忽略 NaN；没有值时为 [0, 0]</summary>
        public double[] getMinMax(ColourType type)
        {
            IEnumerable<float> values;
            switch (type)
            {
                case ColourType.pressure: values = Nodes.Select(n => n.EN_PRESSURE); break;
                case ColourType.head: values = Nodes.Select(n => n.EN_HEAD); break;
                case ColourType.demand: values = Nodes.Select(n => n.EN_DEMAND); break;
                case ColourType.flow: values = Links.Select(l => l.EN_FLOW); break;
                case ColourType.velocity: values = Links.Select(l => l.EN_VELOCITY); break;
                default: values = Enumerable.Empty<float>(); break;
            }
            // NaN marks objects not yet calculated, so they are left out; for example, NaN, 2 and
            // 5 give [2, 5].
            var list = values.Where(v => !float.IsNaN(v)).ToList();
            if (list.Count == 0) return new double[] { 0, 0 };
            return new double[] { list.Min(), list.Max() };
        }
    }
}
