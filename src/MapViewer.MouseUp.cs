/*
 * Handles a mouse release on the map by choosing one action from the button, the exact modifier
 * keys, the distance moved since the press, and flags set earlier: _isSettingBackGroundPictur,
 * _isInsertingObject, _isDrawingPolygon, _isMovingObject, _mouseState and _isRotating. Middle or
 * XButton2 releases zoom to a box, open a magnifier on the objects in a box, or end panning. Left
 * releases finish the background picture, place or snap a template, finish polygon or box
 * selection, move nodes, add network elements in drawing modes, or pick objects. Edits to _Network
 * are followed by BuildRelation and recorded through AddCommand with old and new values. The
 * shared selectedObjs list and each object's Selected flag are updated together, and most paths
 * call SetMapInvalidate after changing state.
 */
using DevExpress.XtraEditors;
using Hydro.CommonBase;
using Hydro.Core.Model;
using Hydro.MapView;
using Hydro.MapView.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using static Hydro.MapView.MapViewEnum;
using Matrix = System.Drawing.Drawing2D.Matrix;
 


namespace Hydro.MapUI
{
    public partial class MapViewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Only the first matching top-level branch runs, so their order matters. For example, a
        /// left release while inserting a template never reaches polygon or box selection.
        /// </summary>
        private void mapMouseUp(MouseEventArgs e)
        {
            // Runs the base UserControl's OnMouseUp with the same event before any map handling,
            // so the control's MouseUp subscribers are raised first.
            base.OnMouseUp(e);

            // A release counts as a drag only when Get_dist from the press position _ClickStartPos
            // is greater than 10, so a value of exactly 10 is still a click. Several branches
            // below split on this flag, for example box selection versus click selection.
            bool isDrag = Get_dist(_ClickStartPos, new PointF(e.X, e.Y)) > 10;
            //*****判断双击
            bool isDoubleClick = (DateTime.Now - _lastMouseUp).TotalMilliseconds <= doubleClick_Delay;
            // The time is stamped after the comparison so the next release is measured against
            // this one. Two releases within doubleClick_Delay milliseconds make isDoubleClick
            // true, and AddLink receives it in the pipe drawing modes.
            _lastMouseUp = DateTime.Now;

            // Ctrl with the middle or XButton2 button zooms to the box between DragStartPos and
            // mousePosition. ModifierKeys must equal Control exactly, so Ctrl+Shift matches none
            // of the middle-button branches.
            if (Control.ModifierKeys == Keys.Control && (e.Button == MouseButtons.Middle || e.Button == MouseButtons.XButton2))
            {
                // Ends the drag state and restores the cursor that was in use before it.
                _isDragging = false;
                this.Cursor = _lastCursor;
                // mapOption0 is what AddCommand receives below as the old value of the view.
                mapOption0 = mapOption;
               
                PointF mapStartPos = DragStartPos;
                //*********直接用起点终点的矩阵画个矩形。
                Point location = new Point((int)Math.Min(mousePosition.X, mapStartPos.X), (int)Math.Min(mousePosition.Y, mapStartPos.Y));
                // Width and height are truncated to whole pixels, and location is the top-left
                // corner whichever way the box was dragged.
                Size size1 = new Size((int)Math.Abs(mapStartPos.X - mousePosition.X), (int)Math.Abs(mapStartPos.Y - mousePosition.Y));
                // Worked case: a start of (100, 50) and an end of (300, 150) give location (100,
                // 50), size 200x100 and a box center of (200, 100), which is converted to a world
                // point at elevation 0. Integer division drops the half pixel on odd sizes.
                PointF center = MapPointToWorldPoint(new PointF(location.X + size1.Width / 2, location.Y + size1.Height / 2), 0);
                MapCenter = center;
                // The smaller ratio is used so the whole box fits. For example, with an 800x600 map
                // and a 200x100 box, the ratios are 4 and 6, so zoom becomes 4. A click without a
                // drag gives an empty box and an infinite ratio, which the clamp reduces to MaxZoom.
                zoom = Math.Max(MinZoom, Math.Min(MaxZoom, Math.Min(1.0f * map.Width / size1.Width, 1.0f * map.Height / size1.Height)));

                //**添加命令
                if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);

                // The status labels show the new center and zoom with three decimals.
                label_center.Text = "center：(" + MapCenter.X.ToString("0.000") + " ，" + (MapCenter.Y).ToString("0.000") + "）";
                label_zoom.Text = "Zoom：" + zoom.ToString("0.000");
                SetMapInvalidate();
            }
            else if (Control.ModifierKeys == Keys.Shift && (e.Button == MouseButtons.Middle || e.Button == MouseButtons.XButton2))
            {
                // Shift with the middle or XButton2 button collects the objects inside the dragged
                // box and shows them in a modal Form_Magnifier. The view and the selection are not
                // changed.
                _isDragging = false;
                this.Cursor = _lastCursor;
                PointF mapStartPos = DragStartPos;
                List<IBaseViewModel> objList_Selected = new List<IBaseViewModel>();
                Point p1 = new Point((int)Math.Min(mousePosition.X, mapStartPos.X), (int)Math.Min(mousePosition.Y, mapStartPos.Y));
                Size s1 = new Size((int)Math.Abs(mapStartPos.X - mousePosition.X), (int)Math.Abs(mapStartPos.Y - mousePosition.Y));
                // An integer Rectangle contains points on its left and top edges but not on its
                // right and bottom edges. A zero-width or zero-height box contains nothing, so a
                // release without a drag opens the magnifier with an empty list.
                Rectangle rect1 = new Rectangle(p1, s1);
                //*********node
                for (int i = 0; i < _Nodes.Count; i++)
                {
                    var node0 = _Nodes[i] as NodeViewModel;
                    // Each node is tested by its map position. Links below are tested by their
                    // single Position at Elev, so a link that crosses the box but has its position
                    // outside is left out.
                    PointF pp = WorldPointToMapPoint(node0);
                    if (rect1.Contains(pp.ToPoint()))
                    {
                        objList_Selected.Add(node0);
                    }
                }
                //*********link
                for (int i = 0; i < _Links.Count; i++)
                {
                    var link0 = _Links[i] as LinkViewModel;
                    if (rect1.Contains(WorldPointToMapPoint(link0.Position, link0.Elev).ToPoint()))
                    {
                        objList_Selected.Add(link0);
                    }
                }
                // The using block disposes the form after ShowDialog returns.
                using (Form_Magnifier Magnifier = new Form_Magnifier(objList_Selected))
                    Magnifier.ShowDialog();
            }
            else if (Control.ModifierKeys == Keys.None && (e.Button == MouseButtons.Middle || e.Button == MouseButtons.XButton2))
            {
                //**添加命令
                if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);

                // With no modifier, the middle or XButton2 release ends panning. The view command
                // above takes mapOption0, as it stands at release, as the old value.
                this.Cursor = _lastCursor;
                _isPanning = false;
            }
            else if (e.Button == MouseButtons.Left && _isSettingBackGroundPictur)
            {
                // Finishes placing the background picture. The first corner is BackGroudPicLeftPos
                // and the second is the release point converted to a world point at the picture's
                // BackGroundElev. The mode is then switched off and mapOption.isShowPic turns the
                // picture on.
                _Template.BackGroundPoint1 = (BackGroudPicLeftPos);
                _Template.BackGroundPoint2 = MapPointToWorldPoint(mousePosition, _Template.BackGroundElev);
                _isSettingBackGroundPictur = false;
                mapOption.isShowPic = true;
                this.Cursor = _lastCursor;
                SetMapInvalidate();
            }
            else if (e.Button == MouseButtons.Left && _isInsertingObject)
            {
                //1.获取节点中心
                MapViewNetWork objs_move = _newTemplate.network;
                // The copy is taken before the template nodes are shifted below. It later replaces
                // the moved template, so the next placement starts from unshifted positions.
                var objs_move_copy = _newTemplate.network.DeepCopyByBin();
                var allNodes = _Nodes.Select(node => node as NodeViewModel).ToList();
                PointF Point_now = new PointF(e.X, e.Y);
                float dist_min = 100;
                NodeViewModel closestPoint = null;
                // Looks for a node within 15 screen pixels of the release, skipping _OperaNode.
                // The loop stops at the first node in _Nodes order that is close enough, not at
                // the nearest one: with Get_dist values of 12 and 5, whichever node is listed
                // first wins.
                foreach (var point in allNodes)
                {
                    PointF mapPos = WorldPointToMapPoint(point);
                    // Each node goes from world to map to screen coordinates, so the distance is
                    // compared in screen pixels against the event position.
                    PointF p1 = MapToScreen(mapPos, 0);
                    float distance = 0;
                    if (point != _OperaNode && (distance = Get_dist(Point_now, p1)) < 15)
                    {
                        if (distance < dist_min) distance = dist_min;
                        closestPoint = point;
                        break;
                    }
                }
                // Holding Alt, or releasing with no node in range, cancels the insertion instead
                // of placing the template.
                if (Control.ModifierKeys != Keys.Alt && closestPoint != null)
                {
                    //2.移动到这个位置
                    var pOld = (PointF3D)_undoOldValue;
                    var p1 = closestPoint.Position3D;

                    var dx = p1.X - pOld.X;
                    var dy = p1.Y - pOld.Y;
                    var dz = p1.Z - pOld.Z;
                     // Elev is the Z part that the offset dz is added to.
                     objs_move.Nodes.ForEach(n =>  { n.Position3D =new  PointF3D(n.X+dx, n.Y+dy,n.Elev+dz) ; });
                    ////3.src创建添加
                    List<IBaseViewModel> objs = _Network.Add(objs_move);
                    //把新建的风管加入
                    var pipe = _Network.AddPipe(closestPoint, _OperaNode);
                    // Adding the pipe to the list makes it selected and recorded together with the
                    // pasted template objects.
                    objs.Add(pipe);
                    _OperaNode = null;
                    _NewNet.Clear();
                    //3.构建关系
                    _Network.BuildRelation();

                    // 清除选择列表
                    selectedObjs.ForEach(o => o.Selected = false);
                    // Selected flags are reset before the list is cleared, because after Clear the
                    // old objects can no longer be reached through it. The pasted objects then
                    // become the whole selection.
                    selectedObjs.Clear();
                    // 添加新的选择
                    objs.ForEach(m => m.Selected = true);
                    selectedObjs.AddRange(objs);
                    //4.命令
                    _Network.AddCommand("Add", null, objs);

                    _isInsertingObject = false;

                    // Insert mode stays on. The template network is replaced by the unshifted
                    // copy, _undoOldValue is reset to the origin, and _OperaNode becomes the
                    // template node whose ID equals Node1, so the next release can place another
                    // copy.
                    _newTemplate.network = objs_move_copy;
                    _isInsertingObject = true;

                    _undoOldValue = new PointF3D(0f, 0f, 0f);
                    // Find returns null when no template node has that ID.
                    _OperaNode = _newTemplate.network.Nodes.Find(node => node.ID == _newTemplate.Node1);
                    SetMapInvalidate();
                }
                else
                {
                    // Cancel path: nothing is added and no command is recorded. The preview state
                    // is cleared and insert mode ends.
                    _NewNet.Clear();
                    _OperaNode = null;
                    _isInsertingObject = false;
                    SetMapInvalidate();
                }



            }
            else if (_isDrawingPolygon && e.Button == MouseButtons.Left && ModifierKeys == Keys.None)
            {
                // The mode flag is cleared first, so the polygon mode ends even when too few
                // points were collected.
                _isDrawingPolygon = false;
                // Fewer than three points do not make an area, so nothing is selected, but the
                // polygon mode still ends. Hits not yet selected are added to the current
                // selection without clearing it.
                if (polygonPoints.Count >= 3)
                {
                    // Polygon points and node positions are both compared in map coordinates.
                    // Links below are tested by their Position at Elev.
                    _Nodes.ForEach(n0 =>
                    {
                        NodeViewModel n = n0 as NodeViewModel;
                        if (IsPointInPolygon(WorldPointToMapPoint(n), polygonPoints) && !selectedObjs.Contains(n))
                        {
                            selectedObjs.Add(n);
                            n.Selected = true;
                        }
                    });
                    _Links.ForEach(n0 =>
                    {
                        LinkViewModel n = n0 as LinkViewModel;
                        if (IsPointInPolygon(WorldPointToMapPoint(n.Position, n.Elev), polygonPoints) && !selectedObjs.Contains(n))
                        {
                            selectedObjs.Add(n);
                            n.Selected = true;
                        }
                    });
                }
                SetMapInvalidate();
            }
            else if (_isMovingObject && isDrag && e.Button == MouseButtons.Left)
            {
                //1.获取节点中心
                var allNodes = _Nodes.Select(n => n as NodeViewModel).ToList();
                // Moving nodes after a drag uses the same first-within-15-pixels search as
                // insertion, excluding _OperaNode, to pick a node to snap to.
                PointF Point_now = new PointF(e.X, e.Y);
                float dist_min = 100;
                NodeViewModel closestPoint = null;
                foreach (var point in allNodes)
                {
                    PointF mapPos = WorldPointToMapPoint(point);
                    PointF p1 = MapToScreen(mapPos, 0);
                    float distance = 0;
                    if (point != _OperaNode && (distance = Get_dist(Point_now, p1)) < 15)
                    {
                        if (distance < dist_min) distance = dist_min;
                        closestPoint = point;
                        break;
                    }
                }
                // When a node is found and Alt is not held, the selected nodes move so that
                // _undoOldValue lands on the snapped node. A pipe from _OperaNode to that node is
                // then added.
                if (Control.ModifierKeys != Keys.Alt && closestPoint != null)
                {
                    _isMovingObject = false;
                    //2.移动到这个位置
                    var pOld = (PointF3D)_undoOldValue;
                    var pNew = closestPoint.Position3D;

                    // Worked case: _undoOldValue at (2, 3, 0) and a snapped node at (12, 8, 1)
                    // give an offset of (10, 5, 1), applied to each node in selectedNodes.
                    var dx = pNew.X - pOld.X;
                    var dy = pNew.Y - pOld.Y;
                    var dz = pNew.Z - pOld.Z;
                    selectedNodes.ForEach(n => { n.Position3D = new PointF3D(n.X + dx, n.Y + dy, n.Elev + dz); });

                    // New positions are read after the move. The old ones are rebuilt by
                    // subtracting the same offset, so the command gets the old and new values in
                    // the order of selectedNodes.
                    var pos3 = selectedNodes.Select(n => n.Position3D).ToList();
                    var pos4 = pos3.Select(n => new PointF3D(n.X - dx, n.Y - dy, n.Z - dz)).ToList() ;
                    MapObjectExtensions.AddCommand(selectedNodes, "Position3D", pos4, pos3);
                    ////3.添加管道
                    List<IBaseViewModel> objs = new List<IBaseViewModel>();
                    // The pipe runs from _OperaNode to the snapped node and is recorded as a
                    // separate Add command after the move command.
                    objs.Add(_Network.AddPipe(_OperaNode, closestPoint));
                    if (objs.Count > 0) MapObjectExtensions.AddCommand(_Network, "Add", null, objs);

                    _OperaNode = null;
                    _NewNet.Clear();
                }
                else
                {
                    // Without a snap, the selected nodes move by _newTemplate.OffSet instead. Only
                    // the move is recorded and no pipe is added.
                    _isMovingObject = false;
                    //2.移动到这个位置
                    var offset = _newTemplate.OffSet;
                    var dx = offset.X;
                    var dy = offset.Y;
                    var dz = offset.Z;
                    selectedNodes.ForEach(n => { n.Position3D = new PointF3D(n.X + dx, n.Y + dy, n.Elev + dz); });


                    var pos3 = selectedNodes.Select(n => n.Position3D).ToList();
                    var pos4 = pos3.Select(n => new PointF3D(n.X - dx, n.Y - dy, n.Z - dz)).ToList();
                    MapObjectExtensions.AddCommand(selectedNodes, "Position3D", pos4, pos3);
                    _OperaNode = null;
                    _NewNet.Clear();
                }


                SetMapInvalidate();
            }
            else if (_isMovingObject && !isDrag && e.Button == MouseButtons.Left)
            {
                // A left release without a drag ends move mode without moving any node or
                // recording a command.
                _isMovingObject = false;
                _OperaNode = null;
                _NewNet.Clear();
            }
            else
            {
                // Drawing modes: a left release adds an element at the release point. The
                // selection chain below is also evaluated, but each of its left-button branches
                // needs MouseState.NonDraw, so in a drawing mode only a right release can reach
                // it.
                if (_mouseState != MouseState.NonDraw && e.Button == MouseButtons.Left)
                {
                    switch (_mouseState)
                    {
                        case MouseState.Junction:
                            // getPointAndHeight gives the world point and the elevation, and only
                            // junctions receive the elevation.
                            getPointAndHeight(e, out PointF mousPoint, out float elev);
                            var junc = _Network.AddJunction(mousPoint, elev);
                            // Each added element is recorded as an Add command with no old value
                            // and a one-item list.
                            MapObjectExtensions.AddCommand(_Network, "Add", null, new List<IBaseViewModel> { junc });
                            break;
                        case MouseState.Meter:
                            getPointAndHeight(e, out mousPoint, out elev);
                            // Meters, reservoirs and tanks are added from the plan point alone,
                            // and the elevation out value is not passed on.
                            var meter = _Network.AddMeter(mousPoint);
                            MapObjectExtensions.AddCommand(_Network, "Add", null, new List<IBaseViewModel> { meter });
                            break;
                        case MouseState.Reservoir:
                            getPointAndHeight(e, out mousPoint, out elev);
                            var reservoir = _Network.AddReservoir(mousPoint);
                            MapObjectExtensions.AddCommand(_Network, "Add", null, new List<IBaseViewModel> { reservoir });
                            break;
                        case MouseState.Tank:
                            getPointAndHeight(e, out mousPoint, out elev);
                            var tank = _Network.AddTank(mousPoint);
                            MapObjectExtensions.AddCommand(_Network, "Add", null, new List<IBaseViewModel> { tank });
                            break;
                        case MouseState.Pipe:
                        case MouseState.PipeH:
                        case MouseState.PipeZ:
                        case MouseState.PipePoints:
                        case MouseState.PipePointsLine:
                        case MouseState.CreateValve:
                        case MouseState.CreatePump:
                        case MouseState.CreateRepeater:
                            // The pipe, valve, pump and repeater modes take two clicks. The first
                            // click sets the start junction through Set_junction1, and the second
                            // builds the link from it with AddLink.
                            if (_select_junction1 == null)
                            {
                                if (_mouseState == MouseState.PipeZ)
                                {
                                    // In PipeZ the first click is read in the vertical view:
                                    // ScreenToVMap's Y becomes the elevation and its X the
                                    // horizontal coordinate.
                                    var orthoPoint = ScreenToVMap(new PointF(e.X, e.Y));
                                    elev = orthoPoint.Y;
                                    mousPoint = new PointF(orthoPoint.X, 0);
                                    Set_junction1(e);
                                }
                                else
                                {
                                    getPointAndHeight(e, out mousPoint, out elev);
                                    Set_junction1(e);
                                }
                            }
                            else
                            {
                                if (_mouseState == MouseState.PipeZ)
                                {
                                    // For PipeZ the end point comes from GetZZWorldPoint with the
                                    // start junction, _MousePosition and the axis (0, 0, 1). The
                                    // returned Z is passed to AddLink as the end elevation.
                                    var orthoPoint = GetZZWorldPoint(_select_junction1.Position3D, _MousePosition, new Vector3(0, 0, 1));
                                    mousPoint = new PointF(orthoPoint.X, orthoPoint.Y);
                                    // AddLink receives both the screen point and the world point,
                                    // and isDoubleClick is forwarded to it.
                                    var objs = AddLink(new PointF(e.X, e.Y), isDoubleClick, mousPoint, orthoPoint.Z);
                                    //*********命令
                                    if (objs.Count > 0) MapObjectExtensions.AddCommand(_Network, "Add", null, objs);
                                }
                                else
                                {
                                    // With IsOrtho on, the end point is constrained with the axis
                                    // vector (1, 1, 0) from the start junction. Otherwise
                                    // getPointAndHeight measures the point and elevation relative
                                    // to the start junction.
                                    if (mapOption.IsOrtho)
                                    {
                                        var orthoPoint = GetZZWorldPoint(_select_junction1.Position3D, _MousePosition, new Vector3(1, 1, 0));
                                        mousPoint = new PointF(orthoPoint.X, orthoPoint.Y);
                                        var objs = AddLink(new PointF(e.X, e.Y), isDoubleClick, mousPoint, orthoPoint.Z);

                                        //*********命令
                                        if (objs.Count > 0) MapObjectExtensions.AddCommand(_Network, "Add", null, objs);
                                    }
                                    else
                                    {
                                        getPointAndHeight(e, _select_junction1, out mousPoint, out elev);
                                        // In every link case, a command is recorded only when
                                        // AddLink returned at least one object.
                                        var objs = AddLink(new PointF(e.X, e.Y), isDoubleClick, mousPoint, elev);

                                        //*********命令
                                        if (objs.Count > 0) MapObjectExtensions.AddCommand(_Network, "Add", null, objs);
                                    }
                                }

                            }
                            break;

                    }
                    //重新建立连接关系
                    _Network.BuildRelation();


                    // BuildRelation runs after every drawing-mode release before the redraw,
                    // including a first pipe click that adds nothing.
                    SetMapInvalidate();
                }
                //**************如果锁定选择，点击选择节点，不移动画布。
                if (GlobalObject.LockSelect && !isDrag && _mouseState == MouseState.NonDraw && e.Button == MouseButtons.Left)
                {
                    // Locked selection with a click: the object within 15 pixels is only shown in
                    // the property form, and selectedObjs and the Selected flags are left as they
                    // are.
                    _isDragging = false;

                    PointF p = new PointF(e.X, e.Y);
                    IBaseViewModel obj = GetObj_by_ScreenPoint(p, 15);
                    bool isNode = obj is NodeViewModel;

                    if (obj != null)
                    {
                        GlobalObject.PropertyForm.SetObjs(new List<IBaseViewModel> { obj });


                        // A hit node is kept in _OperaNode, while a hit link leaves _OperaNode
                        // unchanged.
                        if (isNode) _OperaNode = obj as NodeViewModel; //用于挪动节点
                        // mousePosition is reset to (0, 0) after each of these selection actions.
                        mousePosition = new PointF(0, 0);

                        SetMapInvalidate();
                    }
                    else
                    {
                        // A miss shows an empty list in the property form and clears _OperaNode.
                        GlobalObject.PropertyForm.SetObjs(new List<IBaseViewModel>());
                        _OperaNode = null;
                        mousePosition = new PointF(0, 0);
                        SetMapInvalidate();
                    }
                }
                //**************如果锁定选择，拖拽选择节点，不移动画布。
                else if (GlobalObject.LockSelect && isDrag && _mouseState == MouseState.NonDraw && e.Button == MouseButtons.Left)
                {//拖拽可以选择
                    // Locked selection with a drag: visible objects whose map point lies in the
                    // box go to the property form only, and the first node found becomes
                    // _OperaNode.
                    _isDragging = false;
                    //是否要清除选择列表
                    this.Cursor = Cursors.Default;
                    PointF mapStartPos = DragStartPos;
                    // Unlike the Shift magnifier box, this box stays a floating-point RectangleF
                    // and is tested with RectangContain.
                    PointF location = new PointF(Math.Min(mousePosition.X, mapStartPos.X), Math.Min(mousePosition.Y, mapStartPos.Y));
                    SizeF size1 = new SizeF(Math.Abs(mapStartPos.X - mousePosition.X), Math.Abs(mapStartPos.Y - mousePosition.Y));
                    RectangleF rect = new RectangleF(location, size1);
                    List<IBaseViewModel> objs = new List<IBaseViewModel>();
                    //*********node
                    for (int i = 0; i < _Nodes.Count; i++)
                    {
                        var node0 = _Nodes[i] as NodeViewModel;
                        // Hidden nodes and links are skipped in each drag box from here on.
                        if (!node0.Visible)
                        {
                            continue;
                        }
                        PointF pp = WorldPointToMapPoint(node0);
                        if (RectangContain(rect, pp))
                        {
                            objs.Add(node0);
                        }
                    }
                    //*********link
                    for (int i = 0; i < _Links.Count; i++)
                    {
                        var link0 = _Links[i] as LinkViewModel;
                        if (!link0.Visible)
                        {
                            continue;
                        }
                        PointF p1 = WorldPointToMapPoint(link0.Position, link0.Elev);
                        if (RectangContain(rect, p1))
                        {
                            objs.Add(link0);
                        }

                    }
                    var objN = objs.FindAll((o) => o is NodeViewModel);
                    // Nodes are added to objs before links, so objN[0] is the first node in _Nodes
                    // order inside the box.
                    if (objN.Count > 0) _OperaNode = objN[0] as NodeViewModel;
                    if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(objs);

                    SetMapInvalidate();
                    mousePosition = new PointF(0, 0);
                }//*********增加选择，操作空间对象，不移动画布。
                else if (isDrag && _mouseState == MouseState.NonDraw && e.Button == MouseButtons.Left && ModifierKeys == Keys.Control)
                {//拖拽可以选择
                    // A Ctrl drag toggles each visible object in the box: it is removed from the
                    // selection if present and added if not. Dragging twice over the same box
                    // therefore restores the earlier selection.
                    _isDragging = false;
                    //是否要清除选择列表
                    this.Cursor = Cursors.Default;
                    PointF mapStartPos = DragStartPos;
                    PointF location = new PointF(Math.Min(mousePosition.X, mapStartPos.X), Math.Min(mousePosition.Y, mapStartPos.Y));
                    SizeF size1 = new SizeF(Math.Abs(mapStartPos.X - mousePosition.X), Math.Abs(mapStartPos.Y - mousePosition.Y));
                    RectangleF rect = new RectangleF(location, size1);
                    //*********node
                    for (int i = 0; i < _Nodes.Count; i++)
                    {
                        var node0 = _Nodes[i] as NodeViewModel;
                        if (!node0.Visible)
                        {
                            continue;
                        }
                        PointF pp = WorldPointToMapPoint(node0);
                        if (RectangContain(rect, pp))
                        {
                            // Selected is kept in step with membership in selectedObjs on both
                            // paths.
                            if (selectedObjs.Contains(node0))
                            {
                                node0.Selected = false;
                                selectedObjs.Remove(node0);
                            }
                            else
                            {
                                node0.Selected = true;
                                selectedObjs.Add(node0);
                            }
                        }
                    }
                    //*********link
                    for (int i = 0; i < _Links.Count; i++)
                    {
                        var link0 = _Links[i] as LinkViewModel;
                        if (!link0.Visible)
                        {
                            continue;
                        }
                        PointF p1 = WorldPointToMapPoint(link0.Position, link0.Elev);
                        if (RectangContain(rect, p1))
                        {
                            if (selectedObjs.Contains(link0))
                            {
                                link0.Selected = false;
                                selectedObjs.Remove(link0);
                            }
                            else
                            {
                                link0.Selected = true;
                                selectedObjs.Add(link0);
                            }
                        }
                    }
                    // The property form gets the whole updated selection, not just the boxed
                    // objects.
                    if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(selectedObjs);

                    SetMapInvalidate();
                    mousePosition = new PointF(0, 0);
                }//*********非操作空间对象，拖拽选择，不移动画布。
                else if (isDrag && _mouseState == MouseState.NonDraw && e.Button == MouseButtons.Left && ModifierKeys == Keys.None)
                {
                    // A plain drag replaces the selection. Every previously selected object is
                    // unflagged and the list is cleared before the box is applied, so an empty box
                    // leaves nothing selected.
                    _isDragging = false;
                    //是否要清除选择列表
                    this.Cursor = Cursors.Default;
                    PointF mapStartPos = DragStartPos;
                    PointF location = new PointF(Math.Min(mousePosition.X, mapStartPos.X), Math.Min(mousePosition.Y, mapStartPos.Y));
                    SizeF size1 = new SizeF(Math.Abs(mapStartPos.X - mousePosition.X), Math.Abs(mapStartPos.Y - mousePosition.Y));
                    RectangleF rect = new RectangleF(location, size1);
                    selectedObjs.ForEach(obj => obj.Selected = false);
                    selectedObjs.Clear();
                    //*********node
                    for (int i = 0; i < _Nodes.Count; i++)
                    {
                        var node0 = _Nodes[i] as NodeViewModel;
                        if (!node0.Visible)
                        {
                            continue;
                        }
                        PointF pp = WorldPointToMapPoint(node0);
                        if (RectangContain(rect, pp))
                        {
                            node0.Selected = true;
                            selectedObjs.Add(node0);
                        }
                    }
                    //*********link
                    for (int i = 0; i < _Links.Count; i++)
                    {
                        var link0 = _Links[i] as LinkViewModel;
                        if (!link0.Visible)
                        {
                            continue;
                        }
                        PointF p1 = WorldPointToMapPoint(link0.Position, link0.Elev);
                        if (RectangContain(rect, p1))
                        {
                            link0.Selected = true;
                            selectedObjs.Add(link0);
                        }

                    }
                    if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(selectedObjs);
                    SetMapInvalidate();
                    mousePosition = new PointF(0, 0);
                }
                else if (!isDrag && _mouseState == MouseState.NonDraw && e.Button == MouseButtons.Left && ModifierKeys == Keys.None)
                {   //单击选择空间对象情况
                    // Plain click: a hit replaces the selection with that one object, and a miss
                    // clears the selection. _OperaNode is cleared either way.
                    _isDragging = false;

                    PointF p = new PointF(e.X, e.Y);
                    IBaseViewModel obj = GetObj_by_ScreenPoint(p, 15);

                    if (obj != null)
                    {
                        selectedObjs.ForEach(o => o.Selected = false);
                        selectedObjs.Clear();
                        obj.Selected = true;
                        selectedObjs.Add(obj);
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
                else if (!isDrag && _mouseState == MouseState.NonDraw && e.Button == MouseButtons.Left && ModifierKeys == Keys.Control)
                {   //单击选择空间对象情况
                    // A Ctrl click toggles the hit object in the selection. A miss changes nothing
                    // and skips the redraw.
                    _isDragging = false;

                    PointF p = new PointF(e.X, e.Y);
                    IBaseViewModel obj = GetObj_by_ScreenPoint(p, 15);

                    if (obj != null)
                    {
                        if (selectedObjs.Contains(obj))
                        {
                            obj.Selected = false;
                            selectedObjs.Remove(obj);
                            if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(selectedObjs);
                            SetMapInvalidate();
                            mousePosition = new PointF(0, 0);
                        }
                        else
                        {
                            obj.Selected = true;
                            selectedObjs.Add(obj);
                            if (GlobalObject.PropertyForm != null) GlobalObject.PropertyForm.SetObjs(selectedObjs);
                            SetMapInvalidate();
                            mousePosition = new PointF(0, 0);
                        }
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // A right release acts only while rotating. It ends the rotation and, when the
                    // release was not a drag, opens the context menu at the click point.
                    if (_isRotating)
                    {
                        _isRotating = false;
                        this.Cursor = _lastCursor;
                        if (!isDrag)
                        {
                            右键_Menu.Show((this), e.Location);//**显示右键菜单
                            // Menu items are enabled from the current counts: 转换为ToolStripMenuItem
                            // needs at least one entry in selectedNodes, and the delete items need
                            // at least one in selectedObjs.
                            转换为ToolStripMenuItem.Enabled = selectedNodes.Count > 0;
                            删除ToolStripMenuItem.Enabled = selectedObjs.Count > 0;
                            删除ToolStripMenuItem1.Enabled = selectedObjs.Count > 0;
                        }


                        // The rotation is recorded as a view command whether or not the menu was
                        // shown.
                        if (recordView) mapOption.AddCommand("Map", mapOption0, mapOption);
                        mousePosition = new PointF(0, 0);
                    }
                }
            }


        }

    }
}
