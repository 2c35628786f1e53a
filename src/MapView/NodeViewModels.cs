/*
 * Node view models built on NodeCalcModel, adding tags, visibility, hover state and the list of
 * attached links. The subclasses mark junction kinds and hold reservoir head and tank sizes.
 * BuildFromInp picks the subclass from the INP section and the ";Type=" comment.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Hydro.Core.Model;
using Newtonsoft.Json;

namespace Hydro.MapView
{
    /// <summary>
    /// 节点视图模型：在计算模型之上加上显示状态、标签与相连的管线。
    /// </summary>
    public class NodeViewModel : NodeCalcModel, IBaseViewModel
    {
        public TagList Tags { get; set; } = new TagList();
        /// <summary>
        /// Hover state is not saved to JSON.
        /// </summary>
        [JsonIgnore] public bool Hovered { get; set; }
        public bool Visible { get; set; } = true;
        [JsonIgnore]
        public PointF Position
        {
            get { return new PointF(X, Y); }
            set { X = value.X; Y = value.Y; }
        }
        public bool isNode() { return true; }
        /// <summary>相连管线的最大管径，决定缩小时是否显示</summary>
        [JsonIgnore] public float MaxDiameter { get; set; }
        /// <summary>水池初始水位 (m)</summary>
        public float Level { get; set; }
        /// <summary>相连的管线，由 BuildRelation 建立</summary>
        [JsonIgnore] public List<LinkCalcModel> Links { get; } = new List<LinkCalcModel>();
        [JsonIgnore] public IEnumerable<LinkViewModel> ViewLinks { get { return Links.OfType<LinkViewModel>(); } }
        public override string ToString()
        {
            // Lists and combo boxes display the node by its ID.
            return ID;
        }
    }
    public class JunctionViewModel : NodeViewModel { }
    public class MeterViewModel : NodeViewModel { }
    public class NozzleViewModel : NodeViewModel { }
    public class ReservoirViewModel : NodeViewModel
    {
        /// <summary>总水头 (m)</summary>
        public float Head { get; set; }
    }
    public class TankViewModel : NodeViewModel
    {
        public float MinLevel { get; set; }
        public float MaxLevel { get; set; }
        public float Diameter { get; set; }
    }
}
