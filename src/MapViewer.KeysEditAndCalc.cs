/*
 * Handles keyboard shortcuts, edit commands and calculation buttons for the MapViewer control,
 * working on its shared node and link lists, the selectedObjs list and the network model. Key
 * events arrive in the order PreviewKeyDown, KeyDown, KeyPress: the preview handler sets
 * ctrlPressed for Ctrl+Z, Ctrl+Y and Ctrl+R, and the press handler acts on that flag and resets
 * it. Geometric edits read the selection from the property form, compute new coordinates with the
 * helpers GetRotatedPoints and ScalePoints, write them back, and record a command holding old and
 * new positions. The 关阀搜索 handlers copy the selection, clear it, and rebuild it through
 * TraversePipeNetwork. Most edits end with SetMapInvalidate so the map repaints.
 */
using DevExpress.XtraEditors;
using Hydro.CommonBase;
using Hydro.Core;
using Hydro.Core.Model;
using Hydro.MapUI.WindowsForm;
using Hydro.MapView;
using Hydro.MapView.Common;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using static Hydro.MapView.MapViewEnum;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Point = System.Drawing.Point;


namespace Hydro.MapUI
{
    public partial class MapViewer : UserControl
    {
        /// <summary>
        /// Escape cancels only the first active state in the chain (painting, dragging, panning,
        /// rotating, moving, a non-default mouse state, inserting), so each press backs out one
        /// level; when none is active it clears the selection. The other shortcuts are independent
        /// ifs, and those that change the network require _IsEditMode, while Ctrl+A works in any
        /// mode.
        /// </summary>
        private void MapViewer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The saved cursor is restored before the chain is checked, so it is reset even
                // when the press only clears the selection.
                Cursor = _lastCursor;
                if (this._isPainting)
                {
                    _select_junction1 = null;
                    this._isPainting = false;
                    SetMapInvalidate();
                }
                else if (this._isDragging)
                {
                    this._isDragging = false;
                    SetMapInvalidate();
                }
                else if (this._isPanning)
                {
                    _isPanning = false;
                    SetMapInvalidate();
                }
                else if (this._isRotating)
                {
                    // Cancelling a rotation puts Rotation back to Rotation0 instead of keeping the
                    // partial angle.
                    this.Rotation = Rotation0;
                    this._isRotating = false;
                    SetMapInvalidate();
                }
                else if (this._isMovingObject)
                {
                    // Clearing _NewNet drops the pending objects held for the interrupted move.
                    _NewNet.Clear();
                    _isMovingObject = false;
                    SetMapInvalidate();
                }
                else if (_mouseState != MouseState.Default)
                {
                    // This branch only resets the mouse state and cursor; unlike the others it
                    // does not repaint.
                    _mouseState = MouseState.Default;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                else if (this._isInsertingObject)
                {
                    _NewNet.Clear();
                    _isInsertingObject = false;
                    _OperaNode = null;
                    SetMapInvalidate();
                }
                else
                {
                    // The fallback unselects every node and link and empties selectedObjs, keeping
                    // the Selected flags and the list in step.
                    _Nodes.ForEach(o => ((NodeViewModel)o).Selected = false);
                    _Links.ForEach(o => ((LinkViewModel)o).Selected = false);
                    selectedObjs.Clear();
                    SetMapInvalidate();
                }
            }
            if (_IsEditMode && e.KeyCode == Keys.Delete)
            {
                DeleteChoosedObj();
            }
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                // The list is cleared first so objects that were already selected are not added
                // twice.
                selectedObjs.Clear();
                _Nodes.ForEach(o => { ((NodeViewModel)o).Selected = true; selectedObjs.Add((IBaseViewModel)o); });
                _Links.ForEach(o => { ((LinkViewModel)o).Selected = true; selectedObjs.Add(o); });
                SetMapInvalidate();
            }
            if (_IsEditMode && e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                复制ToolStripMenuItem_Click(1, new EventArgs());
            }
            if (this._IsEditMode && e.KeyCode == Keys.V && e.Modifiers == Keys.Control)
            {
                // Cursor.Position is in screen coordinates; it is stored in _ClickStartPos just
                // before the paste handler runs.
                _ClickStartPos = Cursor.Position;
                粘贴ToolStripMenuItem1_Click(1, new EventArgs());
            }

            if (_IsEditMode && e.KeyCode == Keys.D1 && e.Modifiers == Keys.Control)
            {
                南北对齐ToolStripMenuItem_Click(1, new EventArgs());
            }
            if (this._IsEditMode && e.KeyCode == Keys.Oemtilde && e.Modifiers == Keys.Control)
            {
                东西对齐ToolStripMenuItem_Click(1, new EventArgs());
            }
            if (this._IsEditMode && e.KeyCode == Keys.D2 && e.Modifiers == Keys.Control)
            {
                竖直对齐ToolStripMenuItem_Click(1, new EventArgs());
            }

            if (_IsEditMode && e.KeyCode == Keys.D3 && e.Modifiers == Keys.Control)
            {
                自动对齐ToolStripMenuItem_Click(1, new EventArgs());
            }
        }
        /// <summary>
        /// Ctrl+letter presses arrive here as control characters: Ctrl+Z as 26, Ctrl+Y as 25,
        /// Ctrl+R as 18. Each action also needs ctrlPressed, set earlier by MapViewer_PreKeyPress,
        /// and resets it and marks the key handled so it is consumed once. Undo and redo need edit
        /// mode; the Ctrl+R action does not.
        /// </summary>
        private void MapViewer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_IsEditMode && ctrlPressed && e.KeyChar == 26)
            {
                buttonUndo_Click(sender, e);
                ctrlPressed = false; 
                e.Handled = true;
            }
            if (_IsEditMode && ctrlPressed && e.KeyChar == 25)
            {
                buttonRedo_Click(sender, e);
                ctrlPressed = false;
                e.Handled = true;
            }

            if (ctrlPressed && e.KeyChar == 18)
            {
                tool视角_ButtonClick(sender, e);

                ctrlPressed = false;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Runs before KeyDown and KeyPress. Setting IsInputKey makes the control treat the
        /// combination as an input key, and ctrlPressed arms the matching action; without this step
        /// MapViewer_KeyPress would ignore the character.
        /// </summary>
        private void MapViewer_PreKeyPress(object sender, PreviewKeyDownEventArgs e)
        {
            if (_IsEditMode && e.Control && e.KeyCode == Keys.Z)
            {
                ctrlPressed = true;
                e.IsInputKey = true;
            }
            if (_IsEditMode && e.Control && e.KeyCode == Keys.Y)
            {
                ctrlPressed = true;
                e.IsInputKey = true;
            }

            if (e.Control && e.KeyCode == Keys.R)
            {
                ctrlPressed = true;
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// 将摄像机中心移动到对象
        /// </summary>
        public void setCenter(IBaseViewModel obj)
        {
            // The object's world position and elevation are mapped to screen space, and the offset
            // that GetRotateVector gives between the screen centre and that point is divided by
            // Zoom on each axis before being subtracted from MapCenter.
            PointF point;
            // For a link the as-cast reads Position through LinkViewModel; any other object uses
            // the IBaseViewModel Position.
            LinkViewModel link = obj as LinkViewModel;
            if (link != null)
            {
                point = link.Position;
            }
            else
            {
                point = obj.Position;
            }

            PointF MapPoint = MapToScreen(WorldPointToMapPoint(point, obj.Elev), 0);
            PointF MapCenter = new PointF(map.Width / 2, map.Height / 2);

            PointF drawVector_rotate = GetRotateVector(MapCenter, MapPoint);
            this.MapCenter = new PointF(this.MapCenter.X - drawVector_rotate.X / Zoom.X, this.MapCenter.Y - drawVector_rotate.Y / Zoom.Y);
        }

        private void 转换ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each selected node is replaced by a new node of the kind named by the clicked item's
            // text, keeping position, level, elevation and demand, and each link that started or
            // ended at the old node is repointed to the replacement. The old node leaves _Nodes
            // and selectedObjs and the new one takes its place in the selection.
            var nodes = selectedNodes;
            foreach (var node in nodes)
            {
                string temp = null;
                int frist = 0;
                if (node == null)
                {
                    // A null entry stops the whole loop, leaving nodes converted before it in
                    // place.
                    return;
                }

                ToolStripItem toolStripItem = sender as ToolStripItem;
                NodeViewModel n = null;

                switch (toolStripItem.Text)
                {
                    case "水表":
                        n = _Network.AddMeter(node.Position);
                        break;

                    case "基本节点":
                        n = _Network.AddJunction(node.Position, node.Elev);
                        break;

                    case "水库":
                        n = _Network.AddReservoir(node.Position);
                        break;

                    case "水池":
                        n = _Network.AddTank(node.Position);
                        break;
                    default:
                        break;
                }

                if (n != null)
                {
                    // The new ID is the prefix from Default.GetPreString plus the lowest counter
                    // not used by another node. Example: if prefix0 and prefix1 exist, the loop
                    // tries 0, then 1, and settles on prefix2.
                    temp = $"{Default.GetPreString(n)}{frist}";
                    while (_Nodes.Find(o => o != n && o.ID == temp) != null)
                    {
                        frist++;
                        temp = $"{Default.GetPreString(n)}{frist}";
                    }
                    n.ID = temp;
                }

                n.Level = node.Level;
                n.Elev = node.Elev;
                n.Demand = node.Demand;
                n.Selected = true;
                foreach (var link in _Links)
                {
                    if (link.StartNode == node)
                    {
                        link.StartNode = n;
                    }
                    else if (link.EndNode == node)
                    {
                        link.EndNode = n;
                    }
                }
                selectedObjs.Add(n);
                selectedObjs.Remove(node);
                _Nodes.Remove(node);
            }
            SetMapInvalidate();
        }
        public void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteChoosedObj();
        }

        private void DeleteChoosedObj()
        {
            // _Network.Remove returns a list of removed objects, which is recorded with AddCommand
            // under the name Remove and no old value; the selection is then emptied so it holds
            // none of the removed objects.
            List<IBaseViewModel> removedobj = _Network.Remove(selectedObjs);
            _Network.AddCommand("Remove", null, removedobj);
            selectedObjs.Clear();
            SetMapInvalidate();
        }

        private void toolStripComboBox_expandRepeater_ButtonClick(object sender, EventArgs e)
        {
            // Flips edit mode; every shortcut and action gated on _IsEditMode follows the new
            // value at once.
            _IsEditMode = !_IsEditMode;
        }
        private void 浏览模式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem toolStripItem = sender as ToolStripItem;
            // Only an item whose text is 编辑模式 turns edit mode on; any other item sending this
            // event turns it off.
            _IsEditMode = toolStripItem.Text == "编辑模式";
        }
        public void EnableToolBar()
        {
            this.toolStrip1.Enabled = true;
        }
        public void DisEnableToolBar()
        {
            this.toolStrip1.Enabled = false;
        }
        public void HideToolBar()
        {
            this.toolStrip1.Visible = false;
        }
        public void ShowToolBar()
        {
            this.toolStrip1.Visible = true;
        }
        private void 水平旋转ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selection comes from the property form's selection set, not from selectedObjs.
            // The first node in that set is the pivot, and every node in the set is rotated about
            // it in the plane by the angle from the text box.
            List<IBaseViewModel> selectObjs = GlobalObject.PropertyForm.selectionSet.selectedObjects;
            List<IBaseViewModel> selectedNodes = selectObjs.FindAll(o => o is NodeViewModel);
            if (selectedNodes.Count <= 0)
            {
                return;
            }
            else
            {
                if (!selectedNodes[0].isNode())
                {
                    System.Windows.Forms.MessageBox.Show("围绕选中节点进行平面旋转，请在属性列表中选中一个节点类对象");
                }
                else
                {
                    NodeViewModel CenterNode = selectedNodes[0] as NodeViewModel;

                    List<IBaseViewModel> nodes = selectObjs.FindAll(o => o.isNode());

                    // The angle comes from the text box in degrees, using the current culture.
                    // Empty or non-numeric text rotates nothing.
                    if (!float.TryParse(this.toolStripTextBox_水平旋转角度.Text, out float angle)) return;
                    List<PointF> rotatedPoints = GetRotatedPoints(nodes.Select(n => n.Position).ToList(), CenterNode.Position, angle);

                    // Old positions are captured before the loop overwrites them, so the Position
                    // command stores before and after lists for the same nodes in the same order.
                    List<PointF> oldPositons = nodes.Select(n => n.Position).ToList();

                    for (int i = 0; i < nodes.Count; i++)
                    {
                        nodes[i].Position = rotatedPoints[i];
                    }
                    nodes.AddCommand("Position", oldPositons, rotatedPoints);
                    SetMapInvalidate();
                }
            }
        }
        /// <summary>
        /// Rotates each point about origin by angle degrees, counter-clockwise when Y points up,
        /// using x' = dx·cos − dy·sin and y' = dx·sin + dy·cos. Example: (2,1) around (1,1) by 90
        /// gives dx 1, dy 0 and so about (1,2); float rounding of cos 90° leaves a tiny error. The
        /// result has one point per input, in the same order.
        /// </summary>
        public List<PointF> GetRotatedPoints(List<PointF> points, PointF origin, float angle)
        {
            //角度转为弧度
            float angleInRadians = angle * (float)Math.PI / 180f;

            float cosTheta = (float)Math.Cos(angleInRadians);
            float sinTheta = (float)Math.Sin(angleInRadians);

            List<PointF> rotatedPoints = new List<PointF>(points.Count);

            //遍历点集合，计算旋转后的坐标
            foreach (var point in points)
            {
                float dx = point.X - origin.X;
                float dy = point.Y - origin.Y;

                float rotatedDx = dx * cosTheta - dy * sinTheta;
                float rotatedDy = dx * sinTheta + dy * cosTheta;

                float rotatedX = rotatedDx + origin.X;
                float rotatedY = rotatedDy + origin.Y;

                rotatedPoints.Add(new PointF(rotatedX, rotatedY));
            }

            return rotatedPoints;
        }
        /// <summary>
        /// Builds the axis-angle rotation matrix from the components of line and the angle in
        /// degrees, then rotates each point's offset from line and adds line back, so line serves
        /// both as axis direction and as the point offsets are measured from. The matrix is a pure
        /// rotation only when line has unit length. Example: line (0,0,1) at 90 degrees turns
        /// offset (1,0,0) into about (0,1,0).
        /// </summary>
        public List<PointF3D> GetRotatedPoints(List<PointF3D> points, Vector3 line, float angle)
        {
            //角度转为弧度
            float angleInRatians = (float)(angle * Math.PI / 180);

            float cosTheta = (float)Math.Cos(angleInRatians);
            float sinTheta = (float)Math.Sin(angleInRatians);

            // 旋转轴的单位向量
            float x = line.X;
            float y = line.Y;
            float z = line.Z;

            // 旋转矩阵 (右手螺旋法则)
            float[,] rotationMatrix = new float[,]
            {
                { cosTheta + x * x * (1 - cosTheta), x * y * (1 - cosTheta) - z * sinTheta, x * z * (1 - cosTheta) + y * sinTheta },
                { y * x * (1 - cosTheta) + z * sinTheta, cosTheta + y * y * (1 - cosTheta), y * z * (1 - cosTheta) - x * sinTheta },
                { z * x * (1 - cosTheta) - y * sinTheta, z * y * (1 - cosTheta) + x * sinTheta, cosTheta + z * z * (1 - cosTheta) }
            };

            List<PointF3D> rotatedPoints = new List<PointF3D>(points.Count);

            foreach (var point in points)
            {
                //获取点到轴的向量
                Vector3 vectorPointToLine = new Vector3(point.X - line.X, point.Y - line.Y, point.Z - line.Z);

                //旋转矩阵得到旋转后的向量坐标
                Vector3 rotatedVector = new Vector3(
                    vectorPointToLine.X * rotationMatrix[0, 0] +
                    vectorPointToLine.Y * rotationMatrix[0, 1] +
                    vectorPointToLine.Z * rotationMatrix[0, 2],
                    vectorPointToLine.X * rotationMatrix[1, 0] +
                    vectorPointToLine.Y * rotationMatrix[1, 1] +
                    vectorPointToLine.Z * rotationMatrix[1, 2],
                    vectorPointToLine.X * rotationMatrix[2, 0] +
                    vectorPointToLine.Y * rotationMatrix[2, 1] +
                    vectorPointToLine.Z * rotationMatrix[2, 2]);

                //加上旋转轴
                float rotatedX = rotatedVector.X + line.X;
                float rotatedY = rotatedVector.Y + line.Y;
                float rotatedZ = rotatedVector.Z + line.Z;

                rotatedPoints.Add(new PointF3D(rotatedX, rotatedY, rotatedZ));
            }
            return rotatedPoints;
        }
        private void 缩放ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Like the rotation handler, it uses the property form's selection and its first node
            // as the centre; all selected nodes are scaled in three dimensions about that centre
            // and written back through X, Y and Elev, with Elev taking the Z component.
            List<IBaseViewModel> selectedObjs = GlobalObject.PropertyForm.selectionSet.selectedObjects;
            List<IBaseViewModel> selectedNodes = selectedObjs.FindAll(o => (o is NodeViewModel));
            if (selectedNodes.Count <= 0)
            {
                return;
            }
            else if (selectedNodes.Count >= 1 && !(selectedNodes[0].isNode()))
            {
                System.Windows.Forms.MessageBox.Show("围绕选中节点进行三维缩放，请在属性列表中选中一个[节点类]缩放中心对象");
            }
            else
            {
                NodeViewModel CenterNode = selectedNodes[0] as NodeViewModel;
                List<NodeViewModel> nodes = selectedObjs.FindAll(o => o.isNode()).Select(o => o as NodeViewModel).ToList();
                ToolStripMenuItem clickItem = sender as ToolStripMenuItem;
                float scale;
                // The two fixed menu items scale by 0.5 and 2. Any other item reads the factor
                // from the text box; text that cannot be parsed scales nothing.
                switch (clickItem.Text)
                {
                    case "缩小2倍":
                        scale = 0.5f;
                        break;
                    case "放大2倍":
                        scale = 2;
                        break;
                    default:
                        if (!float.TryParse(this.toolStripTextBox_缩放比例.Text, out scale)) return;
                        break;
                }

                // Both lists are taken from Position3D before any node changes, so old and new
                // entries line up by index for the Position3D command.
                List<PointF3D> oldPositons = nodes.Select(n => n.Position3D).ToList();
                List<PointF3D> newPositions = ScalePoints(nodes.Select(n => n.Position3D).ToList(), CenterNode.Position3D, scale);

                for (int i = 0; i < nodes.Count; i++)
                {
                    nodes[i].X = newPositions[i].X;
                    nodes[i].Y = newPositions[i].Y;
                    nodes[i].Elev = newPositions[i].Z;
                }
                nodes.AddCommand("Position3D", oldPositons, newPositions);
                SetMapInvalidate();
            }
        }
        /// <summary>
        /// Moves each point along its line from centerPoint: new = center + (point − center)·scale.
        /// Example: (3,1,0) about (1,1,0) with scale 2 gives offset (2,0,0), doubled to (4,0,0), so
        /// (5,1,0). A scale of 0 collapses every point onto the centre and a negative one mirrors
        /// through it.
        /// </summary>
        public static List<PointF3D> ScalePoints(List<PointF3D> points, PointF3D centerPoint, float scale)
        {
            List<PointF3D> scaledPoints = new List<PointF3D>(points.Count);
            foreach (var point in points)
            {
                //获取点到缩放中心的向量
                Vector3 vectorPointToCenter = new Vector3(point.X - centerPoint.X, point.Y - centerPoint.Y, point.Z - centerPoint.Z);

                //按比例缩放后加上缩放中心得到新坐标
                Vector3 scaledVector = new Vector3(vectorPointToCenter.X * scale + centerPoint.X, vectorPointToCenter.Y * scale + centerPoint.Y, vectorPointToCenter.Z * scale + centerPoint.Z);

                scaledPoints.Add(new PointF3D(scaledVector.X, scaledVector.Y, scaledVector.Z));
            }
            return scaledPoints;
        }
        #region 计算
        private void btn_初分配_Click(object sender, EventArgs e)
        {
            // Does nothing when no network is loaded.
            if (_Network == null) return;

            // A single settings entry is built inline: one template with one equivalent entry,
            // plus a fixed ordered list of meter IDs from M0 to M6.
            List<WaterEquivalentSettings> list = new List<WaterEquivalentSettings>();
            list.Add(new WaterEquivalentSettings
            {
                waterEquivalents = new WaterEquivalentTemplate()
                {
                    ID = "1",
                    Name = "1",
                    WaterEquivalentCollection = new WaterEquivalentCollection()
                    {
                        //当量设置
                        new WaterEquivalent(){ ID=1008,MinRatedFlow=.48f,RatedFlow=.72f,Count=1 },
                    }
                },
                //表序
                Meters = new List<string>()
                            {
                                "M0",
                                "M1",
                                "M2",
                                "M3",
                                "M4",
                                "M5",
                                "M6"
                            }
            });
            // Without a reservoir there is no standard pressure, and the user is told so.
            if (!_Network.reservoirs.Any()) { System.Windows.Forms.MessageBox.Show("请先添加水库"); return; }
            // The Any check above ensures FirstOrDefault returns a reservoir, so Head is not read
            // from null here.
            var standardPressure = _Network.reservoirs.FirstOrDefault().Head;//取得进水的压力值作为标准压力
            // The distribution run gets the template's file path, the distribution config file
            // under GlobalPath.configPath, the settings list, the literal 4 and the standard
            // pressure.
            _Network.WaterDistribution(_Template.FullPath, GlobalPath.configPath + "config_waterDistri.wdb", list, 4, standardPressure);
        }
        public void btn_拓扑检查_Click(object sender, EventArgs e)
        {
            // CheckValidate maps each problem description to the map objects it concerns; an empty
            // result means the check passed. Otherwise a ResultForm lists the keys and, as the
            // user picks one, the map selection is replaced with that key's objects.
            Dictionary<string, IEnumerable<MapObject>> result = _Template.network.CheckValidate();
            if (result.Count > 0)
            {
                ResultForm resultForm = new ResultForm();
                ListBox listBox1 = resultForm.listBox1;
                listBox1.Items.AddRange(result.Keys.ToArray());
                listBox1.SelectedIndexChanged += (_, o) =>
                {
                    int index = listBox1.SelectedIndex;
                    // ElementAt relies on the dictionary enumerating in the same order as the Keys
                    // added to the list box, which holds while the Dictionary is not changed in
                    // between.
                    IEnumerable<MapObject> errors = result.ElementAt(index).Value;

                    //取消之前被选择的元素
                    var lastSelectObj = _Nodes.Where(b => b.Selected).Cast<IBaseViewModel>().Union(_Links.Where(b => b.Selected).Cast<IBaseViewModel>());
                    foreach (IBaseViewModel item in lastSelectObj)
                    {
                        item.Selected = false;
                    }

                    //将选择的元素赋值到选择的集合中
                    selectedObjs = new List<IBaseViewModel>();
                    foreach (var error in errors)
                    {
                        // Objects are matched by ID, so an ID shared by a node and a link selects
                        // both.
                        List<NodeViewModel> snode = _Nodes.Where(n => n.ID == error.ID).Cast<NodeViewModel>().ToList();
                        List<LinkViewModel> slink = _Links.Where(l => l.ID == error.ID).Cast<LinkViewModel>().ToList();
                        foreach (var node in snode)
                        {
                            node.Selected = true;
                            selectedObjs.Add(node);
                        }
                        foreach (var link in slink)
                        {
                            link.Selected = true;
                            selectedObjs.Add(link);
                        }
                    }
                    SetMapInvalidate();
                };
                resultForm.Text = "拓扑检查结果";
                resultForm.Show();
                return;
            }
            System.Windows.Forms.MessageBox.Show("拓扑检查通过");
        }
        public void toolStripButton_计算_Click(object sender, EventArgs e)
        {
            // Calculation needs an open template because it passes the template's file path.
            if (_Template == null)
            {
                System.Windows.Forms.MessageBox.Show("请先打开文件");
                return;
            }
            _Network.Calc(_Template.FullPath, GlobalPath.configPath + "config_calc.wdb");

        }
        #endregion

        public void 关阀搜索ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selection is copied before it is cleared, because the traversal needs the start
            // objects while selectedObjs is emptied to collect the result. After the search the
            // starting valves are unselected again.
            if (selectedObjs.Count > 0)
            {
                //获取选择元素的IDs
                List<IBaseViewModel> selectedObjsClone = selectedObjs.ToList();
                List<IBaseViewModel> valveObjs = selectedObjsClone.FindAll(o => o is ValveViewModel);
                //取消之前被选择的元素
                selectedObjs.ForEach(o => o.Selected = false);
                selectedObjs.Clear();
                TraversePipeNetwork(selectedObjsClone, null, false);
                valveObjs.ForEach(o => o.Selected = false);
                SetMapInvalidate();
            }
        }

        private void 关阀搜索考虑水源ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as 关阀搜索ToolStripMenuItem_Click except that consider is true, so the groups
            // built by TraversePipeNetwork_Set are checked against Sets_hasSource before anything
            // is selected.
            if (selectedObjs.Count > 0)
            {
                //获取选择元素的IDs
                List<IBaseViewModel> selectedObjsClone = selectedObjs.ToList();
                List<IBaseViewModel> valveObjs = selectedObjsClone.FindAll(o => o is ValveViewModel);
                //取消之前被选择的元素
                selectedObjs.ForEach(o => o.Selected = false);
                selectedObjs.Clear();
                TraversePipeNetwork(selectedObjsClone, null, true);
                valveObjs.ForEach(o => o.Selected = false);
                SetMapInvalidate();
            }
        }
        private void TraversePipeNetwork(List<IBaseViewModel> startObjs, HashSet<NodeViewModel> visitedNodes = null, bool consider = true)
        {
            // Walks the network from each start object: a link goes to the link overload directly
            // and a node contributes every link attached to it. One visitedNodes set is handed to
            // all these calls, so the start objects share it. LinksToFindSource is created empty
            // first, so only links added during these calls are used later.
            LinksToFindSource = new List<LinkViewModel>();
            if (visitedNodes == null)
                visitedNodes = new HashSet<NodeViewModel>();

            startObjs.ForEach(o =>
            {
                if (o is LinkViewModel link)
                {
                    TraversePipeNetwork(link, visitedNodes);
                }
                else if (o is NodeViewModel node)
                {
                    node.Links.Select(l => l as LinkViewModel).ToList().ForEach(l => TraversePipeNetwork(l, visitedNodes));
                }
            });

            // With consider set, Sets and Sets_hasSource are rebuilt from LinksToFindSource
            // through TraversePipeNetwork_Set; every key of Sets must also be in Sets_hasSource or
            // the indexer below throws. Each set flagged false has its non-valve members selected
            // and added to selectedObjs.
            if (consider)
            {
                Sets = new Dictionary<LinkViewModel, List<IBaseViewModel>>();
                Sets_hasSource = new Dictionary<LinkViewModel, bool>();
                LinksToFindSource.ForEach(l =>
                {
                    TraversePipeNetwork_Set(l, visitedNodes);
                });
                foreach (var pair in Sets)
                {
                    if (!Sets_hasSource[pair.Key])
                    {
                        pair.Value.ForEach(o => {
                            if (!(o is ValveViewModel)) {
                                o.Selected = true;
                                selectedObjs.Add(o);
                            }
                        });
                    }
                }

                // The property form is updated only on this path and only when it exists; with
                // consider false the selection is not pushed to it here.
                if (GlobalObject.PropertyForm != null)
                    GlobalObject.PropertyForm.SetObjs(selectedObjs);
            }
        }
    }
}
