/*
 * Holds the network's nodes, links, areas and copy base point, with editing, merging and JSON
 * persistence. New objects take the first free ID of the form prefix plus number. Links refer to
 * their ends both by ID and by node object. BuildRelation re-resolves the objects from the IDs and
 * rebuilds each node's Links list and MaxDiameter; Add, Remove, BuildFromInp and DeepCopyByBin
 * call it after changing the collections. Calculation models that are not view models can sit in
 * the collections, and the ViewNodes and ViewLinks filters skip them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Hydro.CommonBase;
using Hydro.Core;
using Hydro.Core.Model;
using Newtonsoft.Json;

namespace Hydro.MapView
{
    public class NodeCollection : List<NodeCalcModel>
    {
        public IEnumerable<NodeViewModel> ViewNodes { get { return this.OfType<NodeViewModel>(); } }
        /// <summary>
        /// This hides List.Find, so it applies only when called through a NodeCollection reference.
        /// It returns null when nothing matches or the match is not a NodeViewModel.
        /// </summary>
        public new NodeViewModel Find(Predicate<NodeCalcModel> match)
        {
            return base.Find(match) as NodeViewModel;
        }
    }
    public class LinkCollection : List<LinkCalcModel>
    {
        public IEnumerable<LinkViewModel> ViewLinks { get { return this.OfType<LinkViewModel>(); } }
    }

    /// <summary>
    /// 管网：节点、管线与区域，以及编辑、读写与计算。
    /// </summary>
    public partial class MapViewNetWork
    {
        /// <summary>
        /// ItemTypeNameHandling.Auto writes a type name for items whose class differs from the
        /// declared element type. Meters, tanks, valves and other subclasses therefore come back as
        /// their own class.
        /// </summary>
        [JsonProperty(ItemTypeNameHandling = TypeNameHandling.Auto)]
        public NodeCollection Nodes { get; set; } = new NodeCollection();
        [JsonProperty(ItemTypeNameHandling = TypeNameHandling.Auto)]
        public LinkCollection Links { get; set; } = new LinkCollection();
        public List<AreaViewModel> Areas { get; set; } = new List<AreaViewModel>();
        /// <summary>复制时的基准点</summary>
        public NodeViewModel StartPoint { get; set; }

        [JsonIgnore]
        public List<IBaseViewModel> MapObjects { get { return Nodes.ViewNodes.Cast<IBaseViewModel>().Concat(Links.ViewLinks).ToList(); } }
        [JsonIgnore]
        public IEnumerable<ReservoirViewModel> reservoirs { get { return Nodes.OfType<ReservoirViewModel>(); } }

        #region 新建
        /// <summary>
        /// Candidates are tried from 0 upward, so gaps are reused. For example, with J0 and J2
        /// present the next ID is J1. Each candidate scans all nodes.
        /// </summary>
        string NextNodeId(string prefix)
        {
            int i = 0;
            while (Nodes.Exists(n => n.ID == prefix + i)) i++;
            return prefix + i;
        }
        string NextLinkId(string prefix)
        {
            int i = 0;
            while (Links.Exists(l => l.ID == prefix + i)) i++;
            return prefix + i;
        }
        static string GetPreString(LinkCalcModel link)
        {
            if (link is ValveViewModel) return "V";
            if (link is PumpViewModel) return "PU";
            if (link is RepeaterViewModel) return "RP";
            return "P";
        }
        T AddNode<T>(T node, PointF p, float elev) where T : NodeViewModel
        {
            node.Position = p;
            node.Elev = elev;
            // The ID is chosen before the node is added, so the node's own empty or old ID never
            // blocks a candidate.
            node.ID = NextNodeId(Default.GetPreString(node));
            Nodes.Add(node);
            return node;
        }
        public JunctionViewModel AddJunction(PointF p, float elev) { return AddNode(new JunctionViewModel(), p, elev); }
        public MeterViewModel AddMeter(PointF p) { return AddNode(new MeterViewModel(), p, 0); }
        public ReservoirViewModel AddReservoir(PointF p) { return AddNode(new ReservoirViewModel(), p, 0); }
        public TankViewModel AddTank(PointF p) { return AddNode(new TankViewModel(), p, 0); }

        T AddLink<T>(T link, NodeViewModel n1, NodeViewModel n2) where T : LinkViewModel
        {
            link.ID = NextLinkId(GetPreString(link));
            link.StartNode = n1;
            link.EndNode = n2;
            link.Diameter = 100;
            // The length is the 3D distance including elevation. For example, ends at (0,0,0) and
            // (3,4,12) give 13.
            link.Length = (float)Math.Sqrt(Math.Pow(n1.X - n2.X, 2) + Math.Pow(n1.Y - n2.Y, 2) + Math.Pow(n1.Elev - n2.Elev, 2));
            Links.Add(link);
            // Distinct adds a link whose two ends are the same node to that node only once.
            // Relations are updated here directly, without BuildRelation.
            foreach (var n in new[] { n1, n2 }.Distinct())
            {
                n.Links.Add(link);
                n.MaxDiameter = Math.Max(n.MaxDiameter, link.Diameter);
            }
            return link;
        }
        public PipeViewModel AddPipe(NodeViewModel n1, NodeViewModel n2) { return AddLink(new PipeViewModel(), n1, n2); }
        public ValveViewModel AddValve(NodeViewModel n1, NodeViewModel n2) { return AddLink(new ValveViewModel(), n1, n2); }
        public PumpViewModel AddPump(NodeViewModel n1, NodeViewModel n2) { return AddLink(new PumpViewModel(), n1, n2); }
        public RepeaterViewModel AddRepeater(NodeViewModel n1, NodeViewModel n2) { return AddLink(new RepeaterViewModel(), n1, n2); }

        /// <summary>
        /// 把另一个管网的对象加入本管网，各自取本管网中下一个空闲的ID。给出 add_startNode 时，
        /// 对方的基准点 StartPoint 不加入，连到它的管线改连到 add_startNode。返回加入的全部对象。
        /// </summary>
        public List<IBaseViewModel> Add(MapViewNetWork net, NodeViewModel add_startNode = null)
        {
            // Resolving relations first ties the other network's links to its node objects before
            // those nodes are renamed. The node and link instances are moved, not copied: they are
            // added to this network as they are. LoadRepeaters passes a deep copy for this reason.
            net.BuildRelation();
            // The base point is looked up by ID in the other network's node list. The instance
            // skipped is then the one its links resolve to.
            var merged = add_startNode == null || net.StartPoint == null ? null : net.Nodes.Find(n => n.ID == net.StartPoint.ID);
            var added = new List<IBaseViewModel>();
            foreach (var node in net.Nodes.ViewNodes.ToList())
            {
                if (node == merged) continue;
                node.ID = NextNodeId(Default.GetPreString(node));
                Nodes.Add(node);
                added.Add(node);
            }
            foreach (var link in net.Links.ViewLinks.ToList())
            {
                // Links attached to the skipped base point are redirected to add_startNode,
                // merging the two points.
                if (merged != null && link.StartNode == merged) link.StartNode = add_startNode;
                if (merged != null && link.EndNode == merged) link.EndNode = add_startNode;
                link.ID = NextLinkId(GetPreString(link));
                Links.Add(link);
                added.Add(link);
            }
            BuildRelation();
            return added;
        }
        #endregion

        /// <summary>
        /// 删除对象，被删节点上的管线一并删除；返回实际删除的全部对象。
        /// </summary>
        public List<IBaseViewModel> Remove(List<IBaseViewModel> objs)
        {
            var removed = new List<IBaseViewModel>();
            // Only nodes actually present are counted as removed.
            foreach (var node in objs.OfType<NodeViewModel>().ToList())
                if (Nodes.Remove(node)) removed.Add(node);
            // Links are iterated from a snapshot because they are deleted inside the loop. A link
            // goes if it was listed, or if either end is a node removed above.
            foreach (var link in Links.ViewLinks.ToList())
            {
                if (objs.Contains(link) || removed.Contains(link.StartNode) || removed.Contains(link.EndNode))
                {
                    Links.Remove(link);
                    removed.Add(link);
                }
            }
            BuildRelation();
            return removed;
        }

        /// <summary>
        /// 按ID把管线连到两端节点（找不到时保留原节点），并重建每个节点的相连管线与最大管径。
        /// </summary>
        public void BuildRelation()
        {
            // The first node with a given ID wins. Later duplicates never become link ends through
            // ID lookup, and nodes with a null ID are skipped.
            var byId = new Dictionary<string, NodeViewModel>();
            foreach (var node in Nodes.ViewNodes)
            {
                // The lists are cleared first so repeated calls do not add links twice.
                node.Links.Clear();
                if (node.ID != null && !byId.ContainsKey(node.ID)) byId[node.ID] = node;
            }
            // An end node that is not in this network stays on the link but does not get the link
            // added to its list.
            var own = new HashSet<NodeViewModel>(Nodes.ViewNodes);
            foreach (var link in Links)
            {
                if (link.Node1 != null && byId.TryGetValue(link.Node1, out var n1)) link.StartNode = n1;
                if (link.Node2 != null && byId.TryGetValue(link.Node2, out var n2)) link.EndNode = n2;
                if (link.StartNode != null && own.Contains(link.StartNode)) link.StartNode.Links.Add(link);
                // A link that starts and ends at the same node is listed once.
                if (link.EndNode != null && link.EndNode != link.StartNode && own.Contains(link.EndNode)) link.EndNode.Links.Add(link);
            }
            foreach (var node in own)
                node.MaxDiameter = node.Links.Count == 0 ? 0 : node.Links.Max(l => l.Diameter);
        }

        public void Clear()
        {
            // expandedObjects is not cleared here.
            Nodes.Clear();
            Links.Clear();
            Areas.Clear();
            StartPoint = null;
        }

        #region JSON
        public string WriteToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
        /// <summary>读入 JSON 文本；不是管网 JSON 时管网保持为空</summary>
        public void ReadFromJson(string json)
        {
            Clear();
            try
            {
                // PopulateObject fills this instance, using the type-name attributes on Nodes and
                // Links. Relations are not built here: StartNode, EndNode and node Links stay as
                // deserialized until BuildRelation runs.
                JsonConvert.PopulateObject(json, this);
            }
            catch (JsonException)
            {
                // Only JsonException is caught. Clearing again discards a partly filled network,
                // and other exception types propagate.
                Clear();
            }
        }
        /// <summary>通过序列化得到独立的副本，关系已建立</summary>
        public MapViewNetWork DeepCopyByBin()
        {
            var copy = Copy.DeepCopy(this);
            // Building relations on the copy points its links at the copy's own nodes.
            copy.BuildRelation();
            return copy;
        }
        #endregion
    }
}
