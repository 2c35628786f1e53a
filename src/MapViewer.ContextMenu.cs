/*
 * Handles the map viewer's context-menu and toolbar commands. They paste a network from clipboard
 * JSON, align selected nodes, manage the background picture, filter visibility by floor tags,
 * change the selection, repair link directions and set colour scales. The handlers share state on
 * the control: `selectedObjs`, `selectedNodes`, `_Network`, `_Template` and `mapOption`. Most of
 * them change that state and then call `SetMapInvalidate` to redraw. Paste and the alignment
 * commands also hand their changes, as old and new values, to `AddCommand`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Hydro.MapView;
using Hydro.MapView.Common;
using Hydro.CommonBase;
using Hydro.Core;
using DevExpress.XtraEditors;
using Hydro.Core.Model;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Windows.Forms.VisualStyles;

namespace Hydro.MapUI
{
    public partial class MapViewer : UserControl
    {
        #region 右键菜单
        /// <summary>
        /// Reads the clipboard text as JSON into a new network, shifts all its nodes so the start
        /// point lands on a target, then adds it to `_Network` and makes the pasted nodes and links
        /// the whole selection.
        /// </summary>
        public void 粘贴ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MapViewNetWork network1 = new MapViewNetWork();
            string json = System.Windows.Forms.Clipboard.GetText();
            network1.ReadFromJson(json);

            // JSON with no start point pastes nothing, and the current selection is left
            // untouched.
            if (network1.StartPoint == null) return;
            string SID = network1.StartPoint.ID;
            // Uses the node in `Nodes` whose ID matches the start point as `StartPoint`, so the
            // base position below is read from a member of `Nodes`.
            network1.StartPoint = network1.Nodes.Find(n => n.ID == SID);
            // Every pasted node is shifted by the difference between the target point and this
            // position, so the start point ends up exactly on the target.
            PointF3D minPoint = network1.StartPoint.Position3D;//最小的点作为基准点

            network1.BuildRelation();

            // When the first hovered object is a node, the paste attaches to it and elevation
            // shifts too. Example: start point (10,20,5) and hovered node (100,50,2) move every
            // pasted node by (90,30,-3).
            if (hoveredObjs.Count > 0 && hoveredObjs[0] is NodeViewModel startNode)
            {
                //将当前选中的节点和节点连起来
                var basePoint = startNode.Position3D;
                network1.Nodes.ForEach(obj =>
                {
                    obj.X += (basePoint.X - minPoint.X);
                    obj.Y += (basePoint.Y - minPoint.Y);
                    obj.Elev += (basePoint.Z - minPoint.Z);
                });
                // The old selection's flags are reset before the list is cleared; otherwise those
                // objects would stay drawn as selected while missing from `selectedObjs`.
                selectedObjs.ForEach(o => o.Selected = false);
                selectedObjs.Clear();
                selectedObjs.AddRange(network1.Nodes.Select(n => (NodeViewModel)n));//将节点加入到选中
                selectedObjs.AddRange(network1.Links.ViewLinks);

                // Passing `startNode` as `add_startNode` gives `Add` the existing node the pasted
                // network is joined to, and relations are rebuilt after the merge.
                var mapObjs = _Network.Add(network1, add_startNode: startNode);
                network1.BuildRelation();
                this._Network.AddCommand("Add", null, mapObjs); //添加撤销
                SetMapInvalidate();//刷新图像
            }
            else
            {
                // With no hovered node, the mouse position is turned into a world point at the
                // start point's elevation, and only X and Y are shifted, so pasted elevations keep
                // their values.
                var basePoint = MapPointToWorldPoint(_MousePosition, network1.StartPoint.Elev);
                network1.Nodes.ForEach(obj =>
                {
                    obj.X += (basePoint.X - minPoint.X);
                    obj.Y += (basePoint.Y - minPoint.Y);
                });

                selectedObjs.ForEach(o => o.Selected = false);
                selectedObjs.Clear();
                selectedObjs.AddRange(network1.Nodes.Select(n => (NodeViewModel)n));//将节点加入到选中
                selectedObjs.AddRange(network1.Links.ViewLinks);

                var mapObjs = _Network.Add(network1);
                network1.BuildRelation();

                this._Network.AddCommand("Add", null, mapObjs); //添加撤销
                SetMapInvalidate();//刷新图像 
            }
        }

        /// <summary>
        /// In browse mode, pressing OK only switches to edit mode and does not save; a second click
        /// is needed to write. In edit mode, `BuildToInp` writes the network to `_filePath`.
        /// </summary>
        private void 增量保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_Template == null) return;
            if (!_IsEditMode)//如果是浏览模式
            {
                if (message.show("提醒", "浏览模式无法保存，是否恢复为编辑模式", MessageBoxButtons.OKCancel))
                { _IsEditMode = true; }//如果点击确定
                else
                    return;
            }
            else
            {
                _Network.BuildToInp(_filePath);
            }
        }
        #endregion

        /// <summary>
        /// Only links in the selection are closed; selected nodes are skipped, and no command is
        /// recorded.
        /// </summary>
        private void 设为关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectedObjs.ForEach(obj =>
            {
                if (obj is LinkViewModel link)
                    link.Status = Hydro.Core.ObjectEnum.StatusType.CLOSED;
            });
            SetMapInvalidate();
        }

        /// <summary>
        /// 右键菜单 
        /// </summary>
        private void 显示全部楼层ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _Network.MapObjects.ForEach(o => o.Visible = true);
            SetMapInvalidate();
        }
        private void 保存楼层视角ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stores the current view options in the template as the saved floor view.
            _Template.view = mapOption.Copy();
        }
        #region 右键菜单

        /// <summary>
        /// 南北对齐
        /// </summary>
        public void 南北对齐ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets every selected node's X to the first selected node's X. Example: X values
            // [3,7,9] give old [3,7,9] and new [3,3,3], which are recorded under "X" in selection
            // order.
            if (selectedNodes.Count < 1) return;
            var oldValues = new List<float>();
            var newValues = new List<float>();
            selectedNodes.ForEach(n => { oldValues.Add(n.X); n.X = selectedNodes[0].X; newValues.Add(n.X); });
            selectedNodes.AddCommand("X", oldValues, newValues);
            SetMapInvalidate();
        }

        /// <summary>
        /// 东西对齐
        /// </summary>
        public void 东西对齐ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the X alignment but for Y: every node takes the first selected node's Y.
            if (selectedNodes.Count < 1) return;
            var oldValues = new List<float>();
            var newValues = new List<float>();
            selectedNodes.ForEach(n => { oldValues.Add(n.Y); n.Y = selectedNodes[0].Y; newValues.Add(n.Y); });
            selectedNodes.AddCommand("Y", oldValues, newValues);
            SetMapInvalidate();
        }
        /// <summary>
        /// 竖直对齐
        /// </summary>
        public void 竖直对齐ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the first node's 2D `Position` to all selected nodes, so they stack on one
            // plan point.
            if (selectedNodes.Count < 1) return;
            var oldValues = new List<PointF>();
            var newValues = new List<PointF>();
            selectedNodes.ForEach(n => { oldValues.Add(n.Position); n.Position = selectedNodes[0].Position; newValues.Add(n.Position); });
            selectedNodes.AddCommand("Position", oldValues, newValues);
            SetMapInvalidate();
        }
        /// <summary>
        /// 自动对齐（一维拟合）
        /// </summary>
        public void 自动对齐ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs at least three nodes; fewer leave the positions unchanged.
            if (selectedNodes.Count < 3) return;
            var oldValues = new List<Hydro.MapView.PointF3D>(selectedNodes.Select(n => n.Position3D));
            // The returned list keeps the input order, so index i matches `selectedNodes[i]` in
            // both the loop and the recorded command.
            List<PointF3D> newValues = ProjectPointsToLine(oldValues);
            for (int i = 0; i < selectedNodes.Count; i++)
            {
                selectedNodes[i].Position3D = newValues[i];
            }
            selectedNodes.AddCommand("Position3D", oldValues, newValues);
            SetMapInvalidate();
        }

        /// <summary>
        /// Least-squares fit of Y and Z against X: each point keeps its X, and its Y and Z are
        /// replaced by the fitted line's values. This is not an orthogonal projection. Example:
        /// points (0,0,0), (1,2,0), (2,2,0) give slope 1 and intercept 1/3, so the new Y values are
        /// 1/3, 4/3 and 7/3.
        /// </summary>
        private List<PointF3D> ProjectPointsToLine(List<PointF3D> points)
        {
            double sumX = 0, sumY = 0, sumZ = 0;
            foreach (var point in points)
            {
                sumX += point.X;
                sumY += point.Y;
                sumZ += point.Z;
            }
            double meanX = sumX / points.Count;
            double meanY = sumY / points.Count;
            double meanZ = sumZ / points.Count;

            double numerator = 0, numeratorZ = 0, denominator = 0;
            foreach (var point in points)
            {
                double dx = point.X - meanX;
                double dy = point.Y - meanY;
                double dz = point.Z - meanZ;
                numerator += dx * dy;
                numeratorZ += dx * dz;
                denominator += dx * dx;
            }
            // If every X is equal, the line cannot be written as Y of X. A copy of the input list
            // is returned, so the nodes keep their places.
            if (denominator == 0) return new List<PointF3D>(points);
            double slope = numerator / denominator;
            double slopeZ = numeratorZ / denominator;
            double interceptY = meanY - slope * meanX;
            double interceptZ = meanZ - slopeZ * meanX;

            var projectedPoints = new List<PointF3D>();
            foreach (var point in points)
            {
                double projY = (slope * point.X + interceptY);
                double projZ = (slopeZ * point.X + interceptZ);
                projectedPoints.Add(new PointF3D(point.X, (float)projY, (float)projZ));
            }

            return projectedPoints;
        }


        /// <summary>
        /// Copies the chosen image over the template's background path, then starts picture
        /// adjustment through the set-background handler, which ignores its sender.
        /// </summary>
        public void 添加底图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_Template == null) return;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Image Files (*.bmp;*.jpg;*.jpeg;*.png;*.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif"; // 设置文件筛选器
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures); // 初始目录为“我的图片”
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // 用户选择了文件，获取文件的绝对路径
                string selectedFilePath = dlg.FileName;
                // The read-only flag is cleared first, so the overwrite in the copy below is not
                // refused for that reason.
                Global.ClearFileReadOnly(_Template.BackGroundImg_FullPath);
                FileCopy.Copy(selectedFilePath, _Template.BackGroundImg_FullPath, true);
                设置底图ToolStripMenuItem_Click(1, new EventArgs());
            }
        }
        /// <summary>
        /// `input` is the constant "0`", so the parse always succeeds and the background elevation
        /// is set to 0.
        /// </summary>
        public void 设置底图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //计算地面平均高程
            string input = "0";
            float elev = 0f;
            if (float.TryParse(input, out float result))
            {
                elev = result;
            }
            else
            {
                elev = 0f;
            }
            _Template.BackGroundElev = elev;
            // Switches the mouse into picture-adjust mode and keeps the previous cursor in
            // `_lastCursor` before showing a crosshair.
            _mouseState = MapView.MapViewEnum.MouseState.AdjustPic;
            _lastCursor = Cursor;
            this.Cursor = Cursors.Cross;
        }
        public void 显示隐藏底图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mapOption.isShowPic = !mapOption.isShowPic;
            SetMapInvalidate();
        }
        /// <summary>
        /// Hides the picture before deleting its file. Any delete failure, such as a locked or
        /// missing file, is swallowed, and the picture stays hidden.
        /// </summary>
        public void 清除底图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mapOption.isShowPic = false;
            SetMapInvalidate();
            try
            {
                File.Delete(_Template.BackGroundImg_FullPath);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Input that does not parse as a number leaves the zoom and the map unchanged.
        /// </summary>
        private void label_zoom_Click(object sender, EventArgs e)
        {
            string input = Prompt.ShowDialog("请输入比例", "", "");
            if (float.TryParse(input, out float result))
            {
                zoom = result;
                SetMapInvalidate();
            }
        }


        private void label_file_DoubleClick(object sender, EventArgs e)
        {
            if (_filePath == null) return;
            // Opens Explorer with the file selected; the path is quoted so paths with spaces work.
            // Single click and double click do the same thing.
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + _filePath + "\"");
        }
        private void label_file_Click(object sender, EventArgs e)
        {
            if (_filePath == null) return;
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + _filePath + "\"");
        }
        #endregion

        #region 成片水厂排气系统

        /// <summary>
        /// Acts only when exactly one node is selected, and stores its ID as both the template's
        /// `Node2` and `_EndPoint`.
        /// </summary>
        private void 设为立管点ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectedNodes.Count == 1)
            {
                _Template.Node2 = _EndPoint = selectedNodes[0].ID;
            }
        }
        #endregion

        /// <summary>
        /// Replaces the selection with every link whose flow is nonzero, together with both end
        /// nodes of each such link.
        /// </summary>
        private void 显示水流ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _Template.network.MapObjects.ForEach(o => o.Selected = false);
            selectedObjs.Clear();
            _Template.network.Links.ForEach(link =>
            {
                // Returning inside the lambda skips only this link, not the rest.
                if (link.EN_FLOW == 0) return;
                selectedObjs.Add(link);
                link.Selected = true;
                var node = link.StartNode;
                node.Selected = true;
                // A node shared by several flowing links would otherwise be added to
                // `selectedObjs` more than once.
                if (!selectedObjs.Contains(node))//如果节点未选中，则选中
                    selectedObjs.Add(node);

                node = link.EndNode;
                node.Selected = true;
                if (!selectedObjs.Contains(node))//如果节点未选中，则选中
                    selectedObjs.Add(node);
            });
            SetMapInvalidate();
        }
        /// <summary>
        /// Selects only visible objects. The list is cleared, but hidden objects keep whatever
        /// `Selected` flag they had.
        /// </summary>
        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectedObjs.Clear();
            _Template.network.MapObjects.ForEach(o =>
            {
                if (o.Visible)
                {
                    o.Selected = true;
                    selectedObjs.Add(o);
                }
            });
            SetMapInvalidate();
        }
        /// <summary>
        /// Flips the selection state of each visible object and keeps `selectedObjs` in step;
        /// hidden objects are left as they were.
        /// </summary>
        private void 反选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _Template.network.MapObjects.ForEach(o =>
            {
                if (o.Visible)
                {
                    if (o.Selected)
                    {
                        o.Selected = false;
                        selectedObjs.Remove(o);
                    }
                    else
                    {
                        o.Selected = true;
                        selectedObjs.Add(o);
                    }
                }
            });
            SetMapInvalidate();
        }

        private void 显示状态ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // These show/hide handlers only set a template display flag and redraw.
            _Template.mapOption._ShowStatus = true;
            SetMapInvalidate();
        }
        private void 隐藏状态ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            _Template.mapOption._ShowStatus = false;
            SetMapInvalidate();
        }
        private void 显示流向ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _Template.mapOption._ShowFlowDirection = true;
            SetMapInvalidate();
        }
        private void 隐藏流向ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _Template.mapOption._ShowFlowDirection = false;
            SetMapInvalidate();
        }

        private void 方向修复ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs over every link in `_Network`, not just the selection, and records no command.
            _Network.Links.ForEach(l =>
            {
                // A negative flow means the water runs against the drawn direction. Swapping the
                // end nodes makes the direction follow the flow, so the flow turns positive.
                if (l.EN_FLOW < 0)
                {
                    var n = l.StartNode;
                    l.StartNode = l.EndNode;
                    l.EndNode = n;
                    l.EN_FLOW = -l.EN_FLOW;
                }
            });
            SetMapInvalidate();
        }

        /// <summary>
        /// Rebuilds the floor submenu from the object tags. Floor numbers -10 to 999 are tried in
        /// order, and an entry "n楼" is added when that tag exists. Example: tags "2楼", "-1楼" and
        /// "B" give entries -1楼 then 2楼.
        /// </summary>
        private void 刷新楼层ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem_Floor.DropDownItems.Clear();
            var mapobjects = _Network.MapObjects;
            TagList taglist = new TagList();
            foreach (var obj in mapobjects)
            { if (obj.Tags != null) taglist.AddRange(obj.Tags); }
            // Removes duplicate tags, then puts the distinct ones back into the same `TagList`.
            var tags = taglist.Distinct().ToList();
            taglist.Clear();
            taglist.AddRange(tags);
            for (int i = -10; i < 1000; i++)
            {
                var tagstring = i.ToString() + "楼";
                if (taglist.Contains(tagstring))
                {
                    var item = ToolStripMenuItem_Floor.DropDownItems.Add(i.ToString() + "楼");
                    // `tagstring` is declared inside the loop, so each entry's handler keeps its
                    // own floor tag. A click shows only the objects carrying that tag.
                    item.Click += (oo, ee) =>
                    {
                        mapobjects.ForEach(o =>
                        {
                            // An object with null Tags, skipped above, is on no floor and is hidden.
                            if (o.Tags != null && o.Tags.Contains(tagstring))
                            {
                                o.Visible = true;
                            }
                            else
                            {
                                o.Visible = false;
                            }
                        });
                        SetMapInvalidate();
                    };
                }
            }
            SetMapInvalidate();
        }
        private void 显示所有隐藏内容ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _Network.MapObjects.ForEach(o => o.Visible = true);
            SetMapInvalidate();
        }

        public void toolStripButton_CalcMiniLoss_Click(object sender, EventArgs e)
        {
            // Node demands are set, the network is calculated with the template path and the calc
            // config file, and minor losses are computed, in this order.
            _Network.SetNodeDemand();
            _Network.Calc(_Template.FullPath, GlobalPath.configPath + @"config_calc.wdb");
            _Network.CalcLinkMinorLoss();
        }

        private void toolStripButton_ClearMinor_Click(object sender, EventArgs e)
        {
            _Network.ClearMinorLoss();
        }

        private void 显示流向ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Only flips the flag; no redraw is requested here.
            _isShowDirection = !_isShowDirection;
        }

        private void 颜色分级管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the colour form without blocking, owned by this control.
            var f = new Form_Colour(_Template.Colours, _Template);
            f.Show(this);
        }

        private void cb_Link_Colour_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Template == null) return;
            // With nothing chosen, flow is used. The scale spans the network's min and max for the
            // type, in 5 steps from gray to red.
            ColourType type = cb_Link_Colour.SelectedItem == null ? ColourType.flow : (ColourType)cb_Link_Colour.SelectedItem;
            double[] MinMax = _Template.network.getMinMax(type);
            Colour linkcolor = new Colour(type, null, type.ToString());
            var items = Colour.GetColourItems((float)MinMax[0], (float)MinMax[1], 5, Color.Gray, Color.Red);
            linkcolor.Items = items;
            LinkColour = linkcolor;
            SetMapInvalidate();
        }

        private void cb_Node_Colour_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Template == null) return;
            // Same as the link scale, but pressure is the default and the result goes to
            // `NodeColour`.
            ColourType type = cb_Node_Colour.SelectedItem == null ? ColourType.pressure : (ColourType)cb_Node_Colour.SelectedItem;
            double[] MinMax = _Template.network.getMinMax(type);
            Colour nodecolor = new Colour(type, null, type.ToString());
            var items = Colour.GetColourItems((float)MinMax[0], (float)MinMax[1], 5, Color.Gray, Color.Red);
            nodecolor.Items = items;
            NodeColour = nodecolor;
            SetMapInvalidate();
        }

        private void label_ZZ_Click(object sender, EventArgs e)
        {
            // Only flips the ortho flag; nothing is redrawn here.
            _isOrtho = !_isOrtho;
        }

        private void 楼层管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Creates the region list when missing, so the floor editor never receives null.
            if (_Template.Regions == null) { _Template.Regions = new List<TRegion>(); }
            Form_EditFloors f = new Form_EditFloors(_Template.Regions);
            f.Show(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on an explicit dispose, then lets the base
            // class release the control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
