/*
 * Handles the mouse and toolbar side of the map viewer: pointer input drives view rotation, hover
 * highlighting and selection, and tool buttons change the view, the editing mode and the network.
 * Hit testing projects each visible node, and both ends of each visible link, to screen pixels and
 * compares them with a pixel limit. Most view changes first copy mapOption into mapOption0, then
 * change the view, then push the before/after pair as a "Map" command. Link creation spans two
 * clicks, sharing _select_junction1, _select_junction2 and _isPainting between Set_junction1 and
 * AddLink. Other items hide or show objects with undo commands, set a link's length by moving one
 * end node, and open or save INP files.
 */
using Hydro.CommonBase;
using Hydro.Core.Model;
using Hydro.MapView;
using Hydro.MapView.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using static Hydro.MapView.MapViewEnum;

namespace Hydro.MapUI
{
    public partial class MapViewer : UserControl
    {
        #region 鼠标事件
        /// <summary>
        /// Turns a mouse position into a world point and height, using the plane at height 0. When
        /// RotationF is non-zero, the click is projected onto that plane and z stays 0. When
        /// RotationF is 0 (front view), the screen maps to a vertical plane: its X becomes the
        /// world X, its Y becomes the height, and the world Y is fixed at 0.
        /// </summary>
        private void getPointAndHeight(MouseEventArgs e,out PointF p, out float z)
        {
            z = 0;
            if(RotationF!=0)
            {
                p = MapPointToWorldPoint(ScreenToMap(new PointF(e.X, e.Y), z), z);

                
            }
            else
            {
                PointF vp = ScreenToVMap(new PointF(e.X, e.Y), 0);
                z = vp.Y;
                p = new PointF(vp.X, 0);
            }
        }
        /// <summary>
        /// Same as the overload above, but anchored to node j. In a tilted view the click is
        /// projected onto the plane at the node's elevation, so z stays j.Elev. In front view only
        /// the height follows the mouse, and p keeps the node's own X and Y, so only the node's
        /// elevation can change there.
        /// </summary>
        private void getPointAndHeight(MouseEventArgs e, NodeViewModel j, out PointF p, out float z)
        {
            z=j.Elev;
            if (RotationF != 0)
            {
                p = MapPointToWorldPoint(ScreenToMap(new PointF(e.X, e.Y), j.Elev), j.Elev);

            }
            else
            {
                PointF vp = ScreenToVMap(new PointF(e.X, e.Y), 0);
                z = vp.Y;
                p=new PointF(j.X,j.Y);
                }
        }

        /// <summary>
        /// Returns the single visible object nearest the click, or null when nothing lies within
        /// DistLimit pixels. Nodes are scanned before links, and a link replaces the current result
        /// only if it is strictly closer, so a tie at equal distance keeps the node.
        /// </summary>
        IBaseViewModel GetObj_by_ScreenPoint(PointF clickedPoint,float DistLimit= 15f)

        {
            float minDist = float.MaxValue;
            IBaseViewModel _ResultObj = null;

            for (int i = 0; i < _Nodes.Count; i++)
            {
                NodeViewModel j = _Nodes[i] as NodeViewModel;
                if (!j.Visible) continue;

                // Nodes are placed through the map projection and then into screen pixels, so the
                // 15-pixel default limit stays the same at any zoom or rotation.
                PointF mp = WorldPointToMapPoint(j, null);
                PointF junctionInScreen = MapToScreen(mp);

                float dist = Get_dist(clickedPoint, junctionInScreen);
                if (dist < minDist && dist <= DistLimit)
                {
                    minDist = dist;
                    _ResultObj = j;

                }
            }

            for (int i = 0; i < _Links.Count; i++)
            {
                LinkViewModel l = _Links[i] as LinkViewModel;
                if (!l.Visible) continue;

                // A link is measured from its two end nodes' projected screen positions. Any bends
                // the link may have play no part in this test.
                PointF sp = WorldPointToMapPoint(l.StartNode.Position, l.StartNode.Elev, null);
                PointF spScreen = MapToScreen(sp);

                PointF ep = WorldPointToMapPoint(l.EndNode.Position, l.EndNode.Elev, null);
                PointF epScreen = MapToScreen(ep);

                float dist = Get_dist(clickedPoint, spScreen, epScreen, DistLimit);
                if (dist < minDist && dist <= DistLimit)
                {
                    minDist = dist;
                    _ResultObj = l;

                }
            }

            return _ResultObj;
        }

        /// <summary>
        /// 返回 DistLimit 距离范围内的节点和管线集合
        /// </summary>
        /// <param name="clickedPoint"></param>
        /// <param name="DistLimit"></param>
        /// <returns></returns>
        List<IBaseViewModel> GetObjs_by_ScreenPoint(PointF clickedPoint, float DistLimit = 15f)

        {
            // minDist is never lowered in this method, so the link test below admits every visible
            // link within DistLimit, just as the node test does.
            float minDist = float.MaxValue;
            List<IBaseViewModel> _ResultObjs = new List<IBaseViewModel>();

            for (int i = 0; i < _Nodes.Count; i++)
            {
                NodeViewModel j = _Nodes[i] as NodeViewModel;
                if (!j.Visible) continue;

                PointF mp = WorldPointToMapPoint(j, null);
                PointF junctionInScreen = MapToScreen(mp);

                float dist = Get_dist(clickedPoint, junctionInScreen);
                if ( dist <= DistLimit)
                {
                    // Every node in range is added, in _Nodes order, and the results are not
                    // sorted by distance.
                    _ResultObjs.Add(j);

                }
            }

            for (int i = 0; i < _Links.Count; i++)
            {
                LinkViewModel l = _Links[i] as LinkViewModel;
                if (!l.Visible) continue;

                PointF sp = WorldPointToMapPoint(l.StartNode.Position, l.StartNode.Elev, null);
                PointF spScreen = MapToScreen(sp);

                PointF ep = WorldPointToMapPoint(l.EndNode.Position, l.EndNode.Elev, null);
                PointF epScreen = MapToScreen(ep);

                float dist = Get_dist(clickedPoint, spScreen, epScreen, DistLimit);
                if (dist < minDist && dist <= DistLimit)
                {
                    _ResultObjs.Add(l);

                }
            }

            return _ResultObjs;
        }

        // Under Mono the wheel goes to the focused control, this viewer, not to the map panel under
        // the cursor, which never takes focus (focusing it would take the viewer's keys).
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Compares the cursor with the map panel's screen rectangle, so the wheel zooms the
            // map only while the pointer is over it.
            if (map.RectangleToScreen(map.ClientRectangle).Contains(MousePosition)) mapMouseWheel(e);
            else base.OnMouseWheel(e);
        }
        private void mapMouseWheel(MouseEventArgs e)//地图缩放
        {
            base.OnMouseWheel(e);
            // Snapshots the view before the zoom so that the change can be recorded as an undoable
            // "Map" command.
            mapOption0 = mapOption.Copy();
            // Each wheel notch (Delta 120) multiplies zoom by 2^(1/10), about 1.072, so ten
            // notches double it. A negative Delta zooms out by the same ratio.
            zoom *= (float)Math.Pow(2, (e.Delta / 120.0) / 10.0);
            // Clamps the zoom into [MinZoom, MaxZoom], so zooming stops at either bound instead of
            // wrapping or overflowing.
            zoom = Math.Max(MinZoom, Math.Min(MaxZoom, zoom));

            if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);

            SetMapInvalidate();
        }
        private void CubeViewMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The press position in screen pixels is kept for CubeViewMouseUp, which treats a
            // release more than 10 pixels away as a drag rather than a click.
            _ClickStartPos = new PointF(e.X, e.Y);

            DragStartPos = ScreenToMap(new PointF(e.X, e.Y), 0);
            mousePosition = _MousePosition = ScreenToMap(new PointF(e.X, e.Y), 0);

            // Left presses in the insert, selection and drag-map modes only record the positions
            // above and do nothing more here.
            if (e.Button == MouseButtons.Left && _isInsertingObject)
            {
                return;
            }
            else if (e.Button == MouseButtons.Left && _mouseState == MouseState.Selection)
            {
                //初始化一个拖动

                return;
            }
            else if (e.Button == MouseButtons.Left && _mouseState == MouseState.DragMap)
            {
                return;
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right press starts a rotation. It stores the press point and the current
                // heading and tilt, so the rotation in CubeViewMouseMove is always measured from
                // these start values and not summed step by step.
                RotaStartPos = new PointF(e.X, e.Y);
                Rotation0 = Rotation;
                俯视角度_start = RotationF;


                // The current cursor is saved so that CubeViewMouseUp can restore it when the
                // rotation ends.
                _lastCursor = Cursor;
                Cursor = Cursors.Hand;
                // The view is snapshotted here, and CubeViewMouseUp records it with the final view
                // as one undo command covering the whole drag.
                mapOption0 = mapOption.Copy();

                _isRotating = true;
            }
        }

        private void CubeViewMouseMove(MouseEventArgs e)
        {
            var needredraw = false;
            // The map position is taken on the height-0 plane, and it is shown in the status bar
            // below.
            _MousePosition = ScreenToMap(new PointF(e.X, e.Y), 0);
            //当鼠标移动时显示出鼠标在地图上的位置


            if (_isRotating)
            {
                mousePosition = _MousePosition;

                
                // Dragging across the full map width adds 450 degrees of rotation (180 * 2.5).
                // With Alt held the horizontal drag is ignored, so only the tilt changes.
                if (ModifierKeys != Keys.Alt) Rotation = Rotation0 + (e.X - RotaStartPos.X) * 180 * 2.5 / map.Width;
                // Vertical drag changes the tilt at the same 450-degrees-per-extent rate, measured
                // against the map height, and Shift freezes it. Example: a 100-pixel drag on a
                // 500-pixel-wide map turns the view by 100 * 450 / 500 = 90 degrees.
                if (ModifierKeys != Keys.Shift) RotationF=俯视角度_start + (e.Y - RotaStartPos.Y) * 180 * 2.5 / map.Height; 
                  

                // The tilt is kept within 0 (front view) to 90 (top view). The heading is not
                // clamped.
                if (RotationF > 90) RotationF =90;
                if (RotationF < 0) RotationF = 0;

           

                needredraw = true;
            }

            // The hover hit test runs only when the flag is set, and it clears the flag at once,
            // so it runs at most once per setting and not on every mouse move.
            if(_mouseHoverCheckFlag)
            {
                _mouseHoverCheckFlag = false;
                PointF junctionClickedPoint = new PointF(e.X, e.Y);
                IBaseViewModel hoveredJunction = GetObj_by_ScreenPoint(junctionClickedPoint);

                // Only the first hovered entry is compared, because this path never stores more
                // than one. If the hit object is unchanged, or there is still no hit, the view is
                // not redrawn.
                if((hoveredObjs.Count > 0 && hoveredObjs[0] == hoveredJunction) || (hoveredObjs.Count==0&&hoveredJunction==null))
                {
                    //状态没变化，放弃重绘
                }
                else
                {
                    needredraw= true;

                    // Clears the highlight on the old objects before marking the new one, so at
                    // most one object is left flagged Hovered.
                    hoveredObjs.ForEach(o => o.Hovered = false);
                    hoveredObjs.Clear();

                    if (hoveredJunction != null)
                    {
                        hoveredJunction.Hovered = true;
                        hoveredObjs.Add(hoveredJunction);
                    }


                }
            }
           

            if (needredraw)
                SetMapInvalidate();
            //底部的状态栏
            label_mouse.Text = "X：" +e.X.ToString("0") + " Y：" + e.Y.ToString("0") + " [Map]X：" + _MousePosition.X.ToString("0.00") + " Y：" + _MousePosition.Y.ToString("0.00" );
            // Keeps the last screen position of the mouse.
            _lastMouseX = e.X;
            _lastMouseY = e.Y;

        }

        private void CubeViewMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release within 10 pixels of the press counts as a click. A larger move is a drag
            // and skips the click-selection branches below.
            bool movement = Get_dist(_ClickStartPos, new PointF(e.X, e.Y)) > 10;
            _lastMouseUp = DateTime.Now;

            // A plain left click replaces the selection with the clicked object. A click on empty
            // space clears the selection.
            if (!movement && _mouseState == MouseState.Selection && e.Button == MouseButtons.Left && ModifierKeys == Keys.None)
            {

                _isDragging = false;

                PointF junctionClickedPoint = new PointF(e.X, e.Y);
                IBaseViewModel clickedJunction = GetObj_by_ScreenPoint(junctionClickedPoint);

                if (clickedJunction != null)
                {
                    selectedObjs.ForEach(o => o.Selected = false);
                    selectedObjs.Clear();

                    clickedJunction.Selected = true;
                    
                    selectedObjs.Add(clickedJunction);
                   

                    // The property panel is optional, so each update checks for it first. It
                    // always receives the current selection list.
                    if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(selectedObjs);
                    _OperaNode = null;
                    SetMapInvalidate();
                    mousePosition = new PointF(0, 0);
                }
                else
                {
                    selectedObjs.ForEach(o => o.Selected = false);
                    selectedObjs.Clear();
                    if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(selectedObjs);
                    _OperaNode = null;
                    SetMapInvalidate();
                }
            }
            else if (!movement && _mouseState == MouseState.Selection && e.Button == MouseButtons.Left && ModifierKeys == Keys.Control)
            {
                _isDragging = false;

                PointF junctionClickedPoint = new PointF(e.X, e.Y);
                IBaseViewModel clickedJunction = GetObj_by_ScreenPoint(junctionClickedPoint);

                if (clickedJunction != null)
                {
                    if (selectedObjs.Contains(clickedJunction))
                    {
                        clickedJunction.Selected = false;
                        selectedObjs.Remove(clickedJunction);
                        if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(selectedObjs);
                        SetMapInvalidate();
                        mousePosition = new PointF(0, 0);
                    }
                    else
                    {
                        clickedJunction.Selected = true;
                        selectedObjs.Add(clickedJunction);

                        if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(selectedObjs);
                        SetMapInvalidate();
                        mousePosition = new PointF(0, 0);
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Ends the rotation started by the right press. It restores the cursor and records
                // the before/after view pair when recordView is set.
                if (_isRotating)
                {
                    _isRotating = false;
                    Cursor = _lastCursor;
                    if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);
                    mousePosition = new PointF(0, 0);
                }
            }



        }

        private void ShowProperties(IBaseViewModel obj)
        {
            // Unlike the mouse handlers, this does not check whether PropertyForm is null before
            // using it.
            GlobalObject.PropertyForm.SetObj(obj);

        }
        #endregion

        #region ToolButton
        private void label_center_Click(object sender, EventArgs e)
        {
            // Shows the map centre object in the property panel.
            GlobalObject.PropertyForm.SetObj(MapCenter);
        }

        /// <summary>
        /// Toggles the top view. From exactly 90 degrees it returns to the saved tilt. From any
        /// other tilt it saves that tilt first and then goes to 90. Example: at 30 degrees a click
        /// goes to 90, and a second click returns to 30.
        /// </summary>
        private void tool视角_ButtonClick(object sender, EventArgs e)
        {
            mapOption0 = mapOption.Copy();
            if (RotationF == 90)
            {
                RotationF = 俯视角度_bak;
            }
            else
            {
                俯视角度_bak = RotationF;
                RotationF = 90;
            }
            if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);
            SetMapInvalidate();

        }

        private void tool设置俯视角度_Click(object sender, EventArgs e)
        {
            mapOption0 = mapOption.Copy();

            var obj = sender as ToolStripItem;
            double angle = Convert.ToDouble(obj.Text);


            // No clamp is applied here, unlike the mouse rotation, so the angle is used exactly as
            // the item text gives it.
            RotationF = angle;

            if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);

            SetMapInvalidate();
        }

        public void 重置视角ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mapOption0 = mapOption.Copy();


            // Resets to a straight-down, unrotated view and re-centres the network.
            RotationF = 90;
            Rotation = 0;
            InitCenter();
            if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);

            SetMapInvalidate();
        }

        private void 正视图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mapOption0 = mapOption.Copy();


            // A tilt of 0 is the front view, which getPointAndHeight handles with the
            // vertical-plane mapping.
            RotationF = 0;
            if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);

            SetMapInvalidate();
        }

        private void 俯视图ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            mapOption0 = mapOption.Copy();


            RotationF = 90;
            mapOption.AddCommand("Map", mapOption0, mapOption);

            SetMapInvalidate();
        }

        private void 默认视角ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mapOption0 = mapOption.Copy();


            InitCenter();

            // The default view re-centres the network, then sets a 45-degree tilt and a -45-degree
            // heading.
            RotationF = 45;
            Rotation = -45;
            mapOption.AddCommand("Map", mapOption0, mapOption);
            SetMapInvalidate();
        }
        private void 设为隐藏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectedObjs.ForEach(v =>
            {
                // A command is added only for objects that actually change, so objects that are
                // already hidden leave no empty undo entries.
                if (v.Visible)
                {
                    v.AddCommand(nameof(v.Visible), v.Visible, false);
                    v.Visible = false;
                }
            });


            SetMapInvalidate();

        }
        // 设置长度
        private void 设置长度ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            double 长度 = 0;
            InputBox inputBox = new InputBox("输入长度", "");
            // Runs only when exactly one link is selected. The input dialog is shown only in that
            // case; otherwise nothing is changed.
            if (selectedObjs.Count == 1 && selectedObjs[0] is LinkViewModel l)
            {
                if (double.TryParse(inputBox.ShowDialog(), out 长度))
                {
                    // Counts the links touching each end node. The end that has more connections
                    // stays fixed, and the other end moves. Example: if the start node has 3 links
                    // and the end node has 1, the end node moves. When both ends, or neither end,
                    // have more than one link, the end node moves.
                    var n1 = _Links.FindAll(ll => ll.Node1 == l.StartNode.ID || ll.Node2 ==l.StartNode.ID).Count;
                    var n2 = _Links.FindAll(ll => ll.Node1 ==l.EndNode.ID || ll.Node2 == l.EndNode.ID).Count;
                    if (n1 > 1 && n2 <= 1)
                    {
                        MovePointbyLength(l.StartNode, l.EndNode, (float)长度);
                    }
                    else if (n2 > 1 && n1 <= 1)
                    {
                        MovePointbyLength(l.EndNode, l.StartNode, (float)长度);
                    }
                    else
                    {
                        MovePointbyLength(l.StartNode, l.EndNode, (float)长度);
                    }
                    // The stored length is set to the typed value even when MovePointbyLength
                    // leaves the nodes where they are.
                    l.Length = (float)长度;
                    SetMapInvalidate();
                }
            }

            SetMapInvalidate();
        }
        /// <summary>
        /// Moves node2 along the line from node1 to node2 until their 3D distance, including
        /// elevation, equals Length. node1 does not move. Example: node1 at (0,0,0), node2 at
        /// (3,4,0) and Length 10 give dis 5, moveDis 5 and direction (0.6,0.8,0), so node2 ends at
        /// (6,8,0).
        /// </summary>
        private void MovePointbyLength(NodeViewModel node1, NodeViewModel node2, float Length)
        {
            float dis = Vector3.Distance(new Vector3(node1.X, node1.Y, node1.Elev), new Vector3(node2.X, node2.Y, node2.Elev));
            // Two nodes at the same point have no direction to move along, because normalising a
            // zero vector would give NaN, so in that case neither node moves.
            if (dis > 0)
            {
                float moveDis = Length - dis;


                Vector3 movedirection = new Vector3(node2.X - node1.X, node2.Y - node1.Y, node2.Elev - node1.Elev);
                Vector3 normalizeMovedirection = Vector3.Normalize(movedirection);
                Vector3 move = normalizeMovedirection * moveDis;
                node2.X += move.X;
                node2.Y += move.Y;
                node2.Elev += move.Z;

            }
        }
        private void 全部显示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Makes every hidden node and link visible again, adding an undo command only for the
            // objects that change.
            _Nodes.Select(n => (NodeViewModel)n).ToList().ForEach(v =>
            {
                if (!v.Visible)
                {
                    v.AddCommand(nameof(v.Visible), v.Visible, true);
                    v.Visible = true;
                }
            });
            _Links.Select(n => (LinkViewModel)n).ToList().ForEach(v =>
            {
                if (!v.Visible)
                {
                    v.AddCommand(nameof(v.Visible), v.Visible, true);
                    v.Visible = true;
                }
            });

            SetMapInvalidate();
        }

        private void tool打开_ButtonClick(object sender, EventArgs e)
        {

            OpenFileDialog ofd = new OpenFileDialog();
                        ofd.Filter = "INP Files (*.inp)|*.inp|All Files (*.*)|*.*";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Starts a fresh template, reads the chosen INP file through _Network, and keeps
                // the file path on the template.
                _Template = new Template();
                _Template.network = new MapViewNetWork();
                var fileName = ofd.FileName;
                _Network.BuildFromInp(fileName);
                _Template.filePath = fileName;
                // SetData keeps the view of a template that is already set, so the new network is centred here.
                InitCenter();
                SetData(_Template);

            }

        }

        private void 旧版打开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "INP Files (*.inp)|*.inp|All Files (*.*)|*.*";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                _Template = new Template();
                _Template.network = new MapViewNetWork();
                var fileName = ofd.FileName;
                _Network.BuildFromInp(fileName);
                _Template.filePath = fileName;
                // SetData keeps the view of a template that is already set, so the new network is centred here.
                InitCenter();
                SetData(_Template);



            }
        }
        private void 打开文件位置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_filePath == null) return;
            // Opens Explorer with /select so the current file is highlighted in its folder. The
            // path is quoted so that spaces survive.
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + _filePath + "\"");
        }

        private void EPA中打开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_filePath == null) return;
            // The viewer is started from a relative path, which is resolved against the process's
            // working directory.
            System.Diagnostics.Process.Start(@"epanetH\Epanet2wH.exe", "\"" + _filePath + "\"");

        }
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // In browse mode, saving only asks whether to switch to edit mode. Choosing OK turns
            // edit mode on but does not write the file, so a second save is needed.
            if (!_IsEditMode)
            {


                if (message.show("提醒", "浏览模式无法保存，是否恢复为编辑模式", MessageBoxButtons.OKCancel))
                {
                    _IsEditMode = true;
                }
                else
                    return;
            }
            else
            {
                // In edit mode the template's network is written back as INP to the path it was
                // loaded from.
                _Template.network.BuildToInp(_filePath);

            }
           
                
           

        }
        private void toolStripButton_save_Click(object sender, EventArgs e)
        {


        }

        private void 另存ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void 导出形状ToolStripMenuItem_Click(object sender, EventArgs e)
        {


        }

        public void toolStripButton_新建节点_Click(object sender, EventArgs e)
        {
            // Each creation tool sets the mouse mode and a cross cursor. The click handlers then
            // read _mouseState to decide what to create.
            _mouseState = MouseState.CreateJunction;
            Cursor = Cursors.Cross;


        }

        /// <summary>
        /// Returns to selection mode and cancels only the first active operation, in the order
        /// painting, dragging, panning, rotating, moving and inserting. With none of these active,
        /// it clears every node and link selection.
        /// </summary>
        public void toolStripButton_普通_Click(object sender, EventArgs e)
        {
            _mouseState = MouseState.Selection;
            Cursor = Cursors.Default;

            if (_isPainting)
            {
                _select_junction1 = null;
                _isPainting = false;

                SetMapInvalidate();
            }
            else if (_isDragging)
            {
                _isDragging = false;

                SetMapInvalidate();
            }
            else if (_isPanning)
            {
                _isPanning = false;

                SetMapInvalidate();
            }
            else if (_isRotating)
            {
                // A cancelled rotation restores the heading saved at the right press. The tilt
                // keeps whatever value the drag reached.
                Rotation = Rotation0;
                _isRotating = false;

                SetMapInvalidate();
            }
            else if (_isMovingObject)
            {
                // Moving and inserting both stage objects in _NewNet, so cancelling either one
                // discards that staged set.
                _NewNet.Clear();
                _isMovingObject = false;
                SetMapInvalidate();
            }
            else if (_mouseState != MouseState.Selection)
            {
                _mouseState = MouseState.Selection;
                Cursor = Cursors.Default;
            }
            else if (_isInsertingObject)
            {

                _NewNet.Clear();
                _isInsertingObject = false;
                _OperaNode = null;
                SetMapInvalidate();
            }
            else
            {
                _Nodes.ForEach(o => ((NodeViewModel)o).Selected = false);
                _Links.ForEach(o => ((LinkViewModel)o).Selected = false);
                selectedObjs.Clear();
                SetMapInvalidate();
            }
        }

        public void toolStripButton_新建管线_Click(object sender, EventArgs e)
        {
            _mouseState = MouseState.CreatePipe;
            Cursor = Cursors.Cross;
        }


        public void toolStripButton_新建立管_Click(object sender, EventArgs e)
        {
            _mouseState = MouseState.CreateULpipe;
            Cursor = Cursors.Cross;
        }
        /// <summary>
        /// Completes a two-click link started by Set_junction1. It returns the objects it created,
        /// or an empty list when the click hit no node and was not a double-click; in that case
        /// painting continues.
        /// </summary>
        List<IBaseViewModel> AddLink(PointF e, bool isdoubleClick, PointF p, float z)
        {
            List<IBaseViewModel> adds = new List<IBaseViewModel>();
            IBaseViewModel clickedJunction = GetObj_by_ScreenPoint(e);
           

            // A double-click on empty space creates a junction at the given point and height and
            // uses it as the end node. A click on a link counts as neither a node hit nor an end
            // point.
            if (clickedJunction is NodeViewModel || isdoubleClick)
            {
                if (clickedJunction is NodeViewModel j)
                {
                    _select_junction2 = j;
                }
                else if (isdoubleClick)
                {
                    _select_junction2 = _Network.AddJunction(p, z);
                    adds.Add(_select_junction2);
                }
                // The link type follows _mouseState, and the upright pipe mode also creates a
                // plain pipe. In other modes no link is made, but the pending link state below is
                // still reset.
                if (_mouseState == MouseState.CreatePipe || _mouseState == MouseState.CreateULpipe)
                   adds.Add( _Network.  AddPipe(_select_junction1, _select_junction2));
                else if (_mouseState == MouseState.CreateValve)
                    adds.Add(_Network.AddValve(_select_junction1, _select_junction2));
                else if (_mouseState == MouseState.CreateRepeater)
                    adds.Add(_Network.AddRepeater(_select_junction1, _select_junction2));
                else if (_mouseState == MouseState.CreatePump)
                    adds.Add(_Network.AddPump(_select_junction1, _select_junction2));

                // Clears both ends and leaves painting mode, so the next link must begin with a
                // new Set_junction1.
                _select_junction1 = null;
                _select_junction2 = null;
                _isPainting = false;

                
            }
            return adds;

        }
        /// <summary>
        /// Begins a link only when the press hits a node. A press on a link or on empty space
        /// leaves _select_junction1 and _isPainting as they were.
        /// </summary>
        void Set_junction1(MouseEventArgs e)
        {
            IBaseViewModel clickedJunction = GetObj_by_ScreenPoint(new PointF(e.X, e.Y));

            if (clickedJunction is NodeViewModel j)
            {
                _select_junction1 = j;
                _isPainting = true;
            }

        }

        public void toolStripButton_添加水表_Click(object sender, EventArgs e)
        {
            // The remaining creation tools only switch the mode and set the cross cursor.
            _mouseState = MouseState.CreateMeter;
            Cursor = Cursors.Cross;
        }

        public void toolStripButton_添加阀门_Click(object sender, EventArgs e)
        {
            _mouseState = MouseState.CreateValve;
            Cursor = Cursors.Cross;
        }

        public void toolStripButton_添加水泵_Click(object sender, EventArgs e)
        {

            _mouseState = MouseState.CreatePump;
            Cursor = Cursors.Cross;
        }

        public void toolStripButton_添加水库_Click(object sender, EventArgs e)
        {
            _mouseState = MouseState.CreateReservoir;
            Cursor = Cursors.Cross;
        }

        public void toolStripButton_添加水池_Click(object sender, EventArgs e)
        {
            _mouseState = MouseState.CreateTank;
            Cursor = Cursors.Cross;
        }

        public void toolStripButton_重复器_Click(object sender, EventArgs e)
        {
            _mouseState = MouseState.CreateRepeater;
            Cursor = Cursors.Cross;
        }

        #endregion ToolButton
    }


}
