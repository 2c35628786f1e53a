/*
 * Calculation models that the map's node and link view models build on. Input fields are
 * serialized with Json.NET. The EN_* result fields are excluded from serialization and stay NaN
 * until a calculation fills them. A link stores its end node IDs as strings, but once StartNode
 * and EndNode are attached it reports those nodes' IDs instead and derives its position and
 * elevation from them, so moving a link moves both end nodes.
 */
using System.Drawing;
using Hydro.MapView;
using Newtonsoft.Json;

namespace Hydro.Core.Model
{
    /// <summary>
    /// 节点计算模型：坐标、标高、需水量与计算结果（未计算时为 NaN）。
    /// </summary>
    public class NodeCalcModel : MapObject
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Elev { get; set; }
        /// <summary>需水量 (L/s)</summary>
        public float Demand { get; set; }
        [JsonIgnore]
        public bool Selected { get; set; }
        [JsonIgnore]
        public PointF3D Position3D
        {
            get { return new PointF3D(X, Y, Elev); }
            // Setting the 3D position writes X, Y and Elev together, with Z going to elevation.
            set { X = value.X; Y = value.Y; Elev = value.Z; }
        }
        [JsonIgnore] public float EN_HEAD { get; set; } = float.NaN;
        [JsonIgnore] public float EN_PRESSURE { get; set; } = float.NaN;
        [JsonIgnore] public float EN_DEMAND { get; set; } = float.NaN;
    }

    /// <summary>
    /// 管线计算模型：两端节点、管径、长度、粗糙系数、局部损失、状态与计算结果。
    /// </summary>
    public class LinkCalcModel : MapObject, IBaseViewModel
    {
        /// <summary>
        /// Backing IDs read from the file, used only while the matching end node object is not
        /// attached.
        /// </summary>
        string _node1, _node2;
        /// <summary>起点ID：有起点节点时取其ID</summary>
        public string Node1 { get { return StartNode?.ID ?? _node1; } set { _node1 = value; } }
        public string Node2 { get { return EndNode?.ID ?? _node2; } set { _node2 = value; } }
        [JsonIgnore] public NodeViewModel StartNode { get; set; }
        [JsonIgnore] public NodeViewModel EndNode { get; set; }
        /// <summary>管径 (mm)</summary>
        public float Diameter { get; set; }
        /// <summary>长度 (m)</summary>
        public float Length { get; set; }
        /// <summary>Hazen-Williams 系数</summary>
        public float Roughness { get; set; } = 100;
        public float MinorLoss { get; set; }
        public Hydro.Core.ObjectEnum.StatusType Status { get; set; }
        public TagList Tags { get; set; } = new TagList();
        [JsonIgnore] public bool Hovered { get; set; }
        [JsonIgnore] public bool Selected { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>管线中点；设置时两端节点一起平移</summary>
        [JsonIgnore]
        public PointF Position
        {
            get
            {
                // With one end missing, the link sits at the other end; with both missing, it sits
                // at the origin.
                if (StartNode == null || EndNode == null) return (StartNode ?? EndNode)?.Position ?? PointF.Empty;
                return new PointF((StartNode.X + EndNode.X) / 2, (StartNode.Y + EndNode.Y) / 2);
            }
            set
            {
                // The old midpoint is read before either node moves, and both nodes shift by the
                // same offset. For example, moving a midpoint from (5,5) to (7,5) shifts each end
                // 2 units right.
                var p = Position;
                foreach (var n in new[] { StartNode, EndNode })
                    if (n != null) n.Position = new PointF(n.X + value.X - p.X, n.Y + value.Y - p.Y);
            }
        }
        [JsonIgnore]
        public float Elev
        {
            get
            {
                if (StartNode == null || EndNode == null) return (StartNode ?? EndNode)?.Elev ?? 0;
                return (StartNode.Elev + EndNode.Elev) / 2;
            }
        }
        public bool isNode() { return false; }
        [JsonIgnore] public float EN_FLOW { get; set; } = float.NaN;
        [JsonIgnore] public float EN_VELOCITY { get; set; } = float.NaN;
    }
}
