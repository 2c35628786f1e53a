/*
 * Expands repeater links into copies of their template network when the map is read-only, and
 * removes those copies when it becomes editable. Every object an expansion creates, including the
 * pipes that join the copies, is recorded in expandedObjects. BuildToInp leaves these out of saved
 * files, and the editable branch removes them. Copies are merged through Add, which renames IDs,
 * and join pipes come from AddPipe.
 */
using System.Collections.Generic;
using System.Linq;
using Hydro.CommonBase;
using Hydro.MapUI;
using Newtonsoft.Json;

namespace Hydro.MapView
{
    public partial class MapViewNetWork
    {
        /// <summary>重复器展开时生成的对象</summary>
        [JsonIgnore]
        List<IBaseViewModel> expandedObjects = new List<IBaseViewModel>();

        /// <summary>
        /// 只读（浏览模式）时把每个模板存在（且未被 viewModel 关闭）的重复器展开：在其两端节点之间等分的
        /// 各点放一份模板，各份的基准点与两端节点依次用管道连成一线；展开出的重复器继续展开，最多 maxLevel 层。
        /// 可编辑时删除展开出的对象，重复器恢复为 Normal。
        /// </summary>
        public void LoadRepeaters(int maxLevel, dict<string, object> param, Dictionary<MapViewEnum.TemplateType, bool> viewModel, bool readOnly)
        {
            // Remove also deletes any link touching a removed node. Resetting every repeater to
            // Normal lets the next read-only load expand them again.
            if (!readOnly)
            {
                Remove(expandedObjects);
                expandedObjects.Clear();
                foreach (var r in Links.OfType<RepeaterViewModel>()) r.Status = RepeaterViewModel.RepeatStatus.Normal;
                return;
            }
            // Each repeater is attempted at most once over all levels. One skipped for a missing
            // template or a hidden type is not retried at every level. Repeaters brought in by
            // copies are new objects and are picked up at the next level.
            var tried = new HashSet<RepeaterViewModel>();
            // Templates whose networks hold repeaters add new repeaters at each level, and
            // maxLevel bounds that nesting. A maxLevel of 0 expands nothing.
            for (int level = 0; level < maxLevel; level++)
            {
                // The && short-circuits, so only Normal repeaters are recorded in tried. ToList
                // takes a snapshot because the loop adds links.
                var repeaters = Links.OfType<RepeaterViewModel>().Where(r => r.Status == RepeaterViewModel.RepeatStatus.Normal && tried.Add(r)).ToList();
                if (repeaters.Count == 0) break;
                foreach (var r in repeaters)
                {
                    var template = TemplateList.GetTemplate(r.TemplateID);
                    if (template?.network == null || r.StartNode == null || r.EndNode == null) continue;
                    // A template type missing from viewModel counts as shown. Only an explicit
                    // false hides it.
                    if (viewModel != null && viewModel.TryGetValue(template.Type, out bool show) && !show) continue;
                    var points = GraphHelper.Get等分Nodes(r.StartNode.Position, r.EndNode.Position, r.RepeatTimes);
                    var previous = r.StartNode;
                    for (int i = 0; i < points.Count; i++)
                    {
                        // A fresh copy for each point keeps the copies as separate object
                        // instances.
                        var copy = template.network.DeepCopyByBin();
                        // The base point is the node with the template's Node1 ID, otherwise the
                        // first node. A template network with no nodes stops this repeater's loop.
                        var basePoint = copy.Nodes.Find(n => n.ID == template.Node1) ?? copy.Nodes.ViewNodes.FirstOrDefault();
                        if (basePoint == null) break;
                        // Elevation is interpolated between the two end nodes. For example, ends
                        // at 0 and 9 with two points give z = 3 and 6.
                        float z = r.StartNode.Elev + (r.EndNode.Elev - r.StartNode.Elev) * (i + 1) / (points.Count + 1);
                        float dx = points[i].X - basePoint.X, dy = points[i].Y - basePoint.Y, dz = z - basePoint.Elev;
                        // The whole copy is shifted so its base point lands on point i at height
                        // z, keeping the template's layout.
                        copy.Nodes.ForEach(n => n.Position3D = new PointF3D(n.X + dx, n.Y + dy, n.Elev + dz));
                        expandedObjects.AddRange(Add(copy));
                        // Copies are chained start node → base 1 → base 2 …; the last base point
                        // is joined to the end node below.
                        expandedObjects.Add(JoinPipe(r, previous, basePoint));
                        previous = basePoint;
                    }
                    // When no copy was placed, the repeater stays Normal and no closing pipe is
                    // added.
                    if (previous == r.StartNode) continue;
                    expandedObjects.Add(JoinPipe(r, previous, r.EndNode));
                    r.Status = RepeaterViewModel.RepeatStatus.Expanded;
                }
            }
            // This runs once after all levels so node link lists and MaxDiameter reflect the join
            // pipes' final diameters.
            BuildRelation();
        }
        PipeViewModel JoinPipe(RepeaterViewModel r, NodeViewModel n1, NodeViewModel n2)
        {
            // AddPipe sets its length from the 3D distance. The default diameter 100 is replaced
            // by the repeater's own diameter and roughness.
            var pipe = AddPipe(n1, n2);
            pipe.Diameter = r.Diameter;
            pipe.Roughness = r.Roughness;
            return pipe;
        }
    }
}
