/*
 * Traces connectivity through the pipe network and handles the map's context-menu and toolbar
 * actions. The tracing methods walk breadth-first from a link, marking each reached node and link
 * Selected and appending it to the shared selectedObjs list, or group what they reach into entries
 * of Sets. The menu handlers either change display flags and size multipliers and then call
 * SetMapInvalidate, or work on _Nodes, _Network and _Template: they estimate missing elevations,
 * export elevations as an SQL script, import a JSON network, save to .inp files, undo and redo,
 * and copy the selection to the clipboard as JSON.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;
using Hydro.CommonBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Hydro.MapView.Common;
using Hydro.MapView;
using Hydro.Core;
using Hydro.Core.Model;
namespace Hydro.MapUI

{
    public partial class MapViewer : UserControl
    {
        #region 追踪管网
        /// <summary>
        /// Breadth-first walk from startLink that selects every node and link it reaches, but does
        /// not pass through valves. A valve is selected and recorded in LinksToFindSource, and it
        /// is never queued, so the nodes beyond it are reached only by another path. A link is
        /// skipped only when both of its ends are already visited. A caller can pass one
        /// visitedNodes set to several calls, so that areas already traced are not walked again.
        /// </summary>
        private void TraversePipeNetwork(LinkViewModel startLink, HashSet<NodeViewModel> visitedNodes = null)
        {
            Queue<LinkViewModel> queue = new Queue<LinkViewModel>();
            queue.Enqueue(startLink);
            if (visitedNodes == null) visitedNodes = new HashSet<NodeViewModel>();
            while (queue.Count > 0)
            {
                var currentLink = queue.Dequeue();
                var nodeModels = new NodeViewModel[] { currentLink.StartNode, currentLink.EndNode };
                foreach (var node in nodeModels)
                {
                    if (visitedNodes.Contains(node)) continue;
                    if (node is null) { continue; }
                    visitedNodes.Add(node);
                    node.Selected = true;
                    selectedObjs.Add(node);
                    foreach (var pipe in node.ViewLinks)
                    {
                        if (visitedNodes.Contains(pipe.StartNode) && visitedNodes.Contains(pipe.EndNode)) continue;
                        pipe.Selected = true;
                        selectedObjs.Add(pipe);
                        if (!(pipe is ValveViewModel))
                        {
                            queue.Enqueue(pipe);

                        }
                        else
                        {
                            LinksToFindSource.Add(pipe);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collects the nodes and links reachable from startLink into Sets[startLink], and flags in
        /// Sets_hasSource whether a tank or reservoir is among them. Callers share visitedNodes
        /// between calls so that connected pieces merge. startLink must not already be a key,
        /// because Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void TraversePipeNetwork_Set(LinkViewModel startLink, HashSet<NodeViewModel> visitedNodes = null)
        {
            Queue<LinkViewModel> queue = new Queue<LinkViewModel>();
            queue.Enqueue(startLink);
            if (visitedNodes == null) visitedNodes = new HashSet<NodeViewModel>();
            Sets.Add(startLink, new List<IBaseViewModel>());
            Sets_hasSource.Add(startLink, false);
            while (queue.Count > 0)
            {
                var currentLink = queue.Dequeue();
                var nodeModels = new NodeViewModel[] { currentLink.StartNode, currentLink.EndNode };
                foreach (var node in nodeModels)
                {
                    // A link can have a null end, and that end is simply ignored.
                    if (node is null) { continue; }
                    if (!visitedNodes.Contains(node))
                    {
                        Sets[startLink].Add(node);
                        visitedNodes.Add(node);
                        // Tanks and reservoirs are what mark a set as having a source.
                        if (node is TankViewModel || node is ReservoirViewModel)
                        {
                            Sets_hasSource[startLink] = true;
                        }
                        foreach (var pipe in node.ViewLinks)
                        {
                            if (visitedNodes.Contains(pipe.StartNode) && visitedNodes.Contains(pipe.EndNode)) continue;
                            Sets[startLink].Add(pipe);
                            queue.Enqueue(pipe);
                        }
                    }
                    else
                    {
                        foreach (var item in Sets)
                        {
                            if (item.Key != startLink && item.Value.Contains(node))
                            {
                                // Example: an earlier call keyed by link A holds nodes 1 and 2,
                                // and this call from link B reaches node 2. B's items are appended
                                // to A's list, A's flag becomes A OR B, and B's keys are removed.
                                item.Value.AddRange(Sets[startLink]);
                                Sets_hasSource[item.Key] = Sets_hasSource[startLink] || Sets_hasSource[item.Key];
                                Sets.Remove(startLink);
                                Sets_hasSource.Remove(startLink);
                                // Later nodes in this walk are added under the surviving key, so
                                // the merged set keeps growing.
                                startLink = item.Key;
                                // The break must stay right after the Remove. Going on with the
                                // foreach over a dictionary that has just been changed would
                                // throw.
                                break;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Reports whether either end of the link leads to a source, storing each node's answer in
        /// hasSource so that no node is searched twice. The dictionary is read with no null check,
        /// so callers must pass one. Inside these two overloads a true result only comes from an
        /// entry that is already true, so callers must seed hasSource with true for the source
        /// objects.
        /// </summary>
        private bool FindSouce(LinkViewModel startLink, HashSet<LinkViewModel> visitedLinks, HashSet<LinkViewModel> visitedLinks2, Dictionary<IBaseViewModel, bool> hasSource = null)
        {
            foreach (var Node in new NodeViewModel[] { startLink.StartNode, startLink.EndNode })
            {
                if (!hasSource.ContainsKey(Node))
                {
                    hasSource[Node] = FindSouce(Node, visitedLinks, visitedLinks2, hasSource);
                }
                if (hasSource[Node]) return true;
            }
            return false;
        }
        /// <summary>
        /// Depth-first search from a node across its links. A link that is already known to lead to
        /// a source ends the search at once.
        /// </summary>
        private bool FindSouce(NodeViewModel startNode, HashSet<LinkViewModel> visitedLinks, HashSet<LinkViewModel> visitedLinks2, Dictionary<IBaseViewModel, bool> hasSource = null)
        {
            foreach (var item in startNode.ViewLinks)
            {
                if (hasSource.ContainsKey(item) && hasSource[item]) return true;
                // visitedLinks holds links entered from their start node and visitedLinks2 holds
                // links entered from their end node. Each link can therefore be crossed at most
                // once in each direction, and this is what ends the search on loops.
                if (visitedLinks.Contains(item) && startNode == item.StartNode) continue;
                if (visitedLinks2.Contains(item) && startNode == item.EndNode) continue;
                // The link is marked before the recursion, so the recursive call cannot come back
                // over the same link from the same side.
                if (startNode == item.StartNode) visitedLinks.Add(item); else visitedLinks2.Add(item);
                if (!hasSource.ContainsKey(item))
                {
                    hasSource[item] = FindSouce(item, visitedLinks, visitedLinks2, hasSource);
                }
                if (hasSource[item]) return true;
            }
            return false;
        }
        /// <summary>
        /// direction=0,查询所有连通性。directory=1，下游连通性。directory=-1，上游连通性。
        /// </summary>
        /// <param name="startLink"></param>
        /// <param name="visitedNodes"></param>
        private void TraversePipeNetworkALL(LinkViewModel startLink, HashSet<NodeViewModel> visitedNodes = null, int direction = 0)
        {
            Queue<LinkViewModel> queue = new Queue<LinkViewModel>();
            queue.Enqueue(startLink);
            if (visitedNodes == null) visitedNodes = new HashSet<NodeViewModel>();
            while (queue.Count > 0)
            {
                var currentLink = queue.Dequeue();
                var nodeModels = new NodeViewModel[] { currentLink.StartNode, currentLink.EndNode };
                foreach (var node in nodeModels)
                {
                    // For downstream tracing, the end the flow comes from is never reached: the
                    // start node with zero or positive flow, the end node with negative flow, so
                    // the walk only moves with the flow. Zero-flow links therefore count only
                    // toward their end node.
                    if (direction == 1 && node == (currentLink.EN_FLOW < 0 ? currentLink.EndNode : currentLink.StartNode)) continue;
                    // The mirror rule for upstream tracing: the end the flow goes to is skipped,
                    // the end node with zero or positive flow, the start node with negative flow.
                    if (direction == -1 && node == (currentLink.EN_FLOW < 0 ? currentLink.StartNode : currentLink.EndNode)) continue;
                    if (node is null) { continue; }
                    // In directional mode the end filter above only controls which ends of a
                    // dequeued link are entered. Every link attached to a reached node is still
                    // selected and queued. Example, downstream: node N is reached, and its
                    // inflowing link L from M is selected and queued. When L is dequeued its start
                    // M is skipped and N is already visited, so L stays highlighted but the walk
                    // does not go upstream.
                    if (!visitedNodes.Contains(node))
                    {
                        visitedNodes.Add(node);
                        node.Selected = true;
                        selectedObjs.Add(node);
                        foreach (var pipe in node.ViewLinks)
                        {
                            if (visitedNodes.Contains(pipe.StartNode) && visitedNodes.Contains(pipe.EndNode)) continue;
                            pipe.Selected = true;
                            selectedObjs.Add(pipe);
                            queue.Enqueue(pipe);
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Turns junction drawing on, and the map is repainted.
        /// </summary>
        private void 显示节点ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ShowJunction = true;
            SetMapInvalidate();
        }
        private void 隐藏节点ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ShowJunction = false;
            SetMapInvalidate();
        }

        /// <summary>
        /// The junction size multiplier is chosen from the clicked item's Text: "大" gives 1, "中"
        /// gives 0.6667, and any other text gives 0.4.
        /// </summary>
        private void 大ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem toolItem = sender as ToolStripItem;
            if (toolItem.Text == "大")
            {
                junction_multiply = 1;
            }
            else if (toolItem.Text == "中")
            {
                junction_multiply = 0.6667f;
            }
            else
            {
                junction_multiply = 0.4f;
            }
            SetMapInvalidate();
        }

        private void 显示阀门ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ShowValve = true;
            SetMapInvalidate();
        }

        private void 隐藏阀门ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ShowValve = false;
            SetMapInvalidate();
        }

        /// <summary>
        /// The same size choice from the item's Text, applied to Link_multiply instead of the
        /// junction multiplier.
        /// </summary>
        private void 大ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ToolStripItem toolItem = sender as ToolStripItem;
            if (toolItem.Text == "大")
            {
                Link_multiply = 1;
            }
            else if (toolItem.Text == "中")
            {
                Link_multiply = 0.6667f;
            }
            else
            {
                Link_multiply = 0.4f;
            }
            SetMapInvalidate();
        }

        /// <summary>
        /// Runs the elevation estimate and reports how many nodes were changed.
        /// </summary>
        private void 标高推测ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int count = UpdateNodesEle();
            if (count > 0)
            {
                MessageBox.Show($"更新成功，更新节点数量：{count}个");
            }
            else
            {
                MessageBox.Show("没有需要更新的节点");
            }
        }
        /// <summary>
        /// Gives junctions whose Elev is exactly 0 an inverse-distance weighted elevation, taken
        /// from the nearest non-zero nodes found through the links. Nodes are updated in _Nodes
        /// order and the change takes effect at once, so later junctions can use earlier estimates
        /// as neighbours. Zero-elevation nodes that are not junctions are left as they are.
        /// </summary>
        public int UpdateNodesEle()
        {
            int count = 0;
            foreach (NodeViewModel node in _Nodes)
            {
                if (node.Elev == 0)
                {
                    if (node is JunctionViewModel)
                    {
                        var origin = new HashSet<NodeViewModel>();
                        origin.Add(node);
                        var listNeighbors = new List<NodeViewModel>();
                        FindNonZeroNeighbors(node, listNeighbors, origin);
                        // No node with a non-zero elevation can be reached, so the junction stays
                        // 0 and is not counted.
                        if (listNeighbors.Count == 0) { continue; }
                        else
                        {
                            float neweleve = 0.0f;
                            float sum = 0.0f;
                            foreach (var connectedNode in listNeighbors) 
                            {
                                // The distance is the straight line between positions, not the
                                // length along the pipes. A neighbour found several links away
                                // still weighs by how close it lies.
                                float distance = Get_dist(node.Position, connectedNode.Position);
                                // Two nodes in the same place would divide by zero. Replacing 0
                                // with a tiny distance gives that neighbour almost all of the
                                // weight.
                                if (distance == 0) distance = 0.0000000001f;
                                float weight = 1.0f / distance;
                                neweleve += connectedNode.Elev * weight;
                                sum += weight;
                            }
                            // Example: neighbours at distance 10 with elevation 20 and at distance
                            // 30 with elevation 40 give weights 0.1 and 0.0333. The result is (2 +
                            // 1.333) / 0.1333 = 25.
                            float newEle = neweleve / sum;
                            node.Elev = newEle;
                            count++;
                        }
                    }


                }
            }
            return count;
        }
        /// <summary>
        /// Depth-first search that passes through zero-elevation nodes and stops at the first
        /// non-zero node on each branch. origin stops zero nodes from being visited twice on loops.
        /// Non-zero nodes are not recorded in origin, so a node reached over several links is added
        /// to result once for each link, and it then counts more than once in the weighted average.
        /// </summary>
        private void FindNonZeroNeighbors(NodeViewModel node, List<NodeViewModel> result, HashSet<NodeViewModel> origin)
        {
            foreach (LinkViewModel pipe in node.ViewLinks)
            {
                NodeViewModel otherNode;
                if (pipe.StartNode == node) { otherNode = pipe.EndNode; }
                else { otherNode = pipe.StartNode; }
                if (otherNode.Elev != 0)
                {
                    result.Add(otherNode);
                }
                else
                {
                    if (!origin.Contains(otherNode))
                    {
                        origin.Add(otherNode);
                        FindNonZeroNeighbors(otherNode, result, origin);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the ID and elevation of each junction, leaving out other node types, and writes
        /// them out as an SQL script.
        /// </summary>
        private void 标高导出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ID");
            dataTable.Columns.Add("Elev", typeof(float));
            foreach (NodeViewModel item in _Nodes)
            {
                JunctionViewModel junction = item as JunctionViewModel;
                if (junction != null) 
                {
                    DataRow row = dataTable.NewRow();
                    row.ItemArray = new object[] { junction.ID, junction.Elev };
                    dataTable.Rows.Add(row);
                }
            }
            dtToSql(dataTable);
        }
        /// <summary>
        /// Writes the table as comma-separated text. Each header and row ends with a comma, and the
        /// values are written in their default string form without quoting.
        /// </summary>
        private void dtToCsv(DataTable dt)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV Files (*.csv)|*.csv";
            saveFileDialog.FileName = "output.csv";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog.FileName;
                StringBuilder stringBuilder = new StringBuilder();
                foreach (DataColumn column in dt.Columns)
                {
                    stringBuilder.Append(column.ColumnName);
                    stringBuilder.Append(",");
                }
                stringBuilder.AppendLine();
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        stringBuilder.Append(row[i]);
                        stringBuilder.Append(",");
                    }
                    stringBuilder.AppendLine();
                }
                File.WriteAllText(path, stringBuilder.ToString());
                MessageBox.Show("文件保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Writes an SQL Server script. It empties the Elev table if it exists and creates it
        /// otherwise, then inserts the rows in INSERT statements of at most 1000 rows each, which
        /// is the row limit of one VALUES list in SQL Server.
        /// </summary>
        private void dtToSql(DataTable dt)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Txt Files (*.txt)|*.txt";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog.FileName;
                string head = @"
IF OBJECT_ID('Elev', 'U') IS NOT NULL
BEGIN
    -- 清空表
    TRUNCATE TABLE Elev;
END
ELSE
BEGIN
    -- 创建表
    CREATE TABLE Elev (
        ID NVARCHAR(50),
        Elev REAL
    );
END


";
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(head);
                // i is the row index. j is the position within the current INSERT batch, from 0 to
                // 999.
                int i = 0;
                int j = 0;
                while (i < dt.Rows.Count)
                {
                    if (j == 0) stringBuilder.AppendLine("INSERT INTO Elev (ID, Elev) VALUES");
                    DataRow row = dt.Rows[i];
                    // Single quotes in the ID are doubled so that they stay inside the SQL string
                    // literal.
                    stringBuilder.Append($"('{row[0].ToString().Replace("'", "''")}',{row[1]})");
                    // A row ends its statement when it is the last row or the 1000th of its batch.
                    // Example with 2500 rows: rows 999 and 1999 end with ";", and the next row
                    // starts a new INSERT. This gives batches of 1000, 1000 and 500 rows. With no
                    // rows, only the header is written.
                    stringBuilder.Append(i == dt.Rows.Count - 1 || j == 999 ? ";" : ",");
                    stringBuilder.AppendLine();
                    i++;
                    j++;
                    if (j == 1000) j = 0;
                }
                File.WriteAllText(path, stringBuilder.ToString());
                MessageBox.Show("文件保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Loads a network from a JSON file into a new template with a fresh GUID. The template is
        /// registered in TemplateList and the map is reloaded from it.
        /// </summary>
        private void 导入jsonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "json文件|*.json";
            DialogResult result = openFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                _Template = new Template(Guid.NewGuid().ToString(), "新建", "复制", MapViewEnum.TemplateType.总图);
                string jsonContent = File.ReadAllText(openFileDialog.FileName);
                _Template.network = JsonConvert.DeserializeObject<MapViewNetWork>(jsonContent);
                // BuildRelation runs on the deserialized network before the template is registered
                // and shown.
                _Template.network.BuildRelation();
                TemplateList.AddTemp(_Template);
                LoadData(false);
            }
        }
        public void buttonUndo_Click(object sender, EventArgs e)
        {
            SetMapInvalidate();
            MapObjectExtensions.Undo();
            // The property grid is refreshed so that it shows the values restored by the undo.
            GlobalObject.PropertyForm.propertyGrid.Refresh();
        }
        public void buttonRedo_Click(object sender, EventArgs e)
        {
            SetMapInvalidate();
            MapObjectExtensions.Redo();
            GlobalObject.PropertyForm.propertyGrid.Refresh();
        }
        /// <summary>
        /// Saves nothing when no template is loaded. In browse mode a confirmation only switches to
        /// edit mode, so the user has to click save again to write the file. In edit mode the
        /// network is written back to _filePath.
        /// </summary>
        public void toolStripButton_save_ButtonClick(object sender, EventArgs e)
        {
            if (_Template == null) return;
            if (!_IsEditMode)
            {//如果为浏览模式，那么切换为编辑模式
                if (message.show("提醒", "浏览模式无法保存，是否恢复为编辑模式", MessageBoxButtons.OKCancel))
                {
                    _IsEditMode = true;
                }
                else return;
            }
            else
            {
                _Network.BuildToInp(_filePath);
            }
        }
        /// <summary>
        /// Inserts one copy of the template network at every current node with a positive
        /// elevation. Each copy is a deep copy, moved by the node's position minus the zero
        /// reference point, so the template's coordinates work as offsets. Example: the node is at
        /// (100, 200, 5) and a template node is at (1, 2) with Elev 0, so the copy lands at (101,
        /// 202, 5).
        /// </summary>
        public void BatchInsertNet(Template temp)
        {

            // The list is taken before the loop, so nodes added by the copies do not become
            // insertion points themselves.
            List<NodeViewModel> selectedNodes = _Nodes.Where(c => c.Elev > 0).Select(node => (NodeViewModel)node).ToList();
            _undoOldValue = new Hydro.MapView.PointF3D(0, 0, 0);
            _OperaNode = temp.network.Nodes.Find(node => node.ID == temp.Node1);
            if (selectedNodes.Any())
            {

                for (int i = 0; i < selectedNodes.Count(); i++)
                {
                    MapViewNetWork newNet = Copy.DeepCopy(temp.network);
                    var p1 = (PointF3D)_undoOldValue;
                    var p2 = selectedNodes[i].Position3D;
                    var dx = p2.X - p1.X;
                    var dy = p2.Y - p1.Y;
                    var dz = p2.Z - p1.Z;
                    newNet.Nodes.ForEach(n => n.Position3D = new PointF3D(n.X + dx, n.Y + dy, n.Elev + dz));
                    var added = _Network.Add(newNet);
                    _NewNet.Clear();
                    // Relations and selection are reset after each copy. Every copy records its
                    // own "Add" command, so each insertion is undone on its own.
                    _Network.BuildRelation();
                    selectedObjs.ForEach(o => o.Selected = false);
                    selectedObjs.Clear();
                    _Network.AddCommand("Add", null, added);
                }
                _OperaNode = null;
                SetMapInvalidate();
            }
        }
        /// <summary>
        /// Saves to a chosen .inp file with an extra [COORDINATES] section. That section holds each
        /// node's point as it is currently shown on the map, converted by WorldPointToMapPoint,
        /// instead of its world coordinates.
        /// </summary>
        private void 以当前视角另存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_Template == null) return;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("[COORDINATES]");
            stringBuilder.AppendLine(";Node            \tX-Coord           \tY-Coord");
            _Nodes.ForEach(n =>
            {
                PointF pt = this.WorldPointToMapPoint((NodeViewModel)n, null);
                stringBuilder.AppendLine(string.Format("{0} {1} {2}", n.ID, pt.X, pt.Y));
            });
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Inp Files (*.inp)|*.inp";
            saveFileDialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory() + @"\template\";
            if (_filePath != null) saveFileDialog.FileName = _filePath;
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = saveFileDialog.FileName;
                _Network.BuildToInp(path, stringBuilder.ToString(), _filePath);
            }
        }
        /// <summary>
        /// Saves the network to a chosen .inp file. prompt is passed to BuildToInp as false.
        /// </summary>
        private void 另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool prompt = false;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Inp Files (*.inp)|*.inp";
            saveFileDialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory() + @"\template\";
            if (_filePath != null) saveFileDialog.FileName = _filePath;
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = saveFileDialog.FileName;
                _Network.BuildToInp(path, null, _filePath, prompt);
            }
        }
        /// <summary>
        /// Selects everything connected to the selection. The selected links are used, or, when no
        /// link is selected, every link of the selected nodes. The list is de-duplicated and one
        /// visitedNodes set is shared, so areas that have already been traced are not walked again.
        /// </summary>
        private void 连通性检查ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (selectedObjs.Count > 0)
            {

                var objs = selectedObjs.FindAll(o => o is LinkViewModel).Select(o => o as LinkViewModel).ToList();
                if (objs.Count == 0) selectedObjs.FindAll(o => o is NodeViewModel).Select(o => o as NodeViewModel).ToList().ForEach(o => objs.AddRange(o.Links.Select(l => l as LinkViewModel).ToList()));
                objs = objs.Distinct().ToList();
                var visitedNodes = new HashSet<NodeViewModel>();
                objs.ForEach(o => TraversePipeNetworkALL(o, visitedNodes));
                SetMapInvalidate();
            }
        }

        /// <summary>
        /// Downstream trace. When only nodes are selected, the starting links are those whose flow
        /// leaves the node: positive flow with the node at the start, or negative flow with the
        /// node at the end. Links with zero flow are not used as starting links.
        /// </summary>
        private void 下游连通性ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (selectedObjs.Count > 0)
            {
                var objs = selectedObjs.FindAll(o => o is LinkViewModel).Select(o => o as LinkViewModel).ToList();
                if (objs.Count == 0)
                {
                    var nodes = selectedObjs.FindAll(o => o is NodeViewModel).Select(o => o as NodeViewModel).ToList();
                    nodes.ForEach(o =>
                    {
                        objs.AddRange(o.Links.Select(oo => oo as LinkViewModel).ToList().FindAll(oo => oo.StartNode == o ? oo.EN_FLOW > 0 : oo.EN_FLOW < 0));
                    });
                }
                objs = objs.Distinct().ToList();
                var visitedNodes = new HashSet<NodeViewModel>();
                objs.ForEach(o => TraversePipeNetworkALL(o, visitedNodes, 1));
                SetMapInvalidate();
            }
        }
        /// <summary>
        /// Copies the selection to the clipboard as JSON. The hovered node is stored as StartPoint
        /// to serve as the base point. A node must be hovered and objects must be selected before
        /// anything is copied.
        /// </summary>
        public void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (hoveredObjs.Count <= 0 || !(hoveredObjs[0] is NodeViewModel))
            {
                MessageBox.Show("请将鼠标悬停在一个节点对象上,作为基准点");
                return;
            }
            if (selectedObjs.Count <= 0 || selectedNodes.Count <= 0)
            {
                MessageBox.Show("请选择要复制的对象");
                return;
            }
            _OperaNode = hoveredObjs[0] as NodeViewModel;
            var model = new MapViewNetWork();
            model.StartPoint = _OperaNode;
            model.Nodes.AddRange(selectedObjs.FindAll(o => o is NodeViewModel).Select(o => o as NodeViewModel).ToList());
            model.Links.AddRange(selectedObjs.FindAll(o => o is LinkViewModel).Select(o => o as LinkViewModel).ToList());
            string value = model.WriteToJson();
            // Clipboard.SetText can throw when another process holds the clipboard. Such a failure
            // is ignored, and the map is then not repainted.
            try
            {
                Clipboard.SetText(value);
                SetMapInvalidate();
            }
            catch
            {

            }
        }
    }
}
