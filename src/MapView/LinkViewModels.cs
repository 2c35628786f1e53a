/*
 * Link types on the map, all built on LinkCalcModel: pipes, valves with a type and a setting,
 * pumps with a parameter string, and repeaters that stand for several copies of a template between
 * their end nodes.
 */
using Hydro.Core.Model;
using Newtonsoft.Json;

namespace Hydro.MapView
{
    public class LinkViewModel : LinkCalcModel
    {
        public override string ToString()
        {
            return ID;
        }
    }
    public class PipeViewModel : LinkViewModel { }
    public class ValveViewModel : LinkViewModel
    {
        public string ValveType { get; set; } = "TCV";
        public float Setting { get; set; }
    }
    public class PumpViewModel : LinkViewModel
    {
        /// <summary>INP 中水泵的参数，例如 "HEAD c1" 或 "POWER 5"</summary>
        public string Parameters { get; set; } = "POWER 1";
    }
    /// <summary>
    /// 重复器：代表沿其两端节点之间等分排列的 RepeatTimes 份模板 TemplateID。
    /// </summary>
    public class RepeaterViewModel : LinkViewModel
    {
        public enum RepeatStatus { Normal, Expanded }
        /// <summary>
        /// new hides the inherited open/closed Status. Code that reaches a repeater through a
        /// LinkCalcModel reference sees the base property, and this one is not serialized.
        /// </summary>
        [JsonIgnore] public new RepeatStatus Status { get; set; }
        public int RepeatTimes { get; set; } = 1;
        public string TemplateID { get; set; }
        /// <summary>第 i 份的编号：i + 1；只有一份时为 0（不加前缀）</summary>
        public int GetIndex(int i)
        {
            return RepeatTimes == 1 ? 0 : i + 1;
        }
        [JsonIgnore]
        public string NetworkShowName { get { return TemplateList.GetTemplate(TemplateID)?.Name ?? ID; } }
    }
}
