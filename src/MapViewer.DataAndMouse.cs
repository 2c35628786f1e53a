/*
 * Loads a template's network into the map control, sets up the view, and turns mouse input into
 * pan, drag, rotate, move and polygon-selection actions. SetData stores the template and
 * parameters, calls LoadData to read the network and load its repeaters, then either fits the view
 * to the nodes or applies the template's saved view. State changes call SetMapInvalidate, which
 * only sets flags and visible bounds; the draw timer repaints later, once the map reports Ready.
 * mapMouseDown sets a mode flag, and mapMouseMove acts on the first flag that is set, plus a hover
 * hit-test limited to once per timer tick.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Hydro.CommonBase;
using Hydro.Core;
using Hydro.Core.Model;
using Hydro.MapView;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Hydro.MapUI
{
    public partial class MapViewer : UserControl
    {
        /// <summary>
        /// Returns false only when no template is set. The network is reloaded when isDelCache is
        /// true or none is loaded yet, and repeaters are loaded every time.
        /// </summary>
        public bool LoadData(bool isDelCache = false)
        {
            if (_Template == null) return false;
            if (isDelCache || _Template.network == null)
            {
                // When loadInpFile fails, an empty MapViewNetWork is assigned so the steps below
                // work on an empty network.
                if (!_Template.loadInpFile())
                {
                    _Template.network = new MapViewNetWork();
                }
            }
            // Paired with ResumeLayout(false) below, which resumes layout without forcing an
            // immediate layout pass.
            this.SuspendLayout();
            // The four branches differ only in the third argument: _ViewModel is passed only when
            // it is non-null and the control is in edit mode, and null otherwise. A null param is
            // replaced by an empty dict and kept in the field.
            if (_ViewModel == null)
            {
                if (_IsEditMode)
                {
                    if (param == null) param = new dict<string, object>();
                    _Template.network.LoadRepeaters(_Template.MaxLevel, param, null, !_IsEditMode);
                }
                else
                {
                    if (param == null) param = new dict<string, object>();
                    _Template.network.LoadRepeaters(_Template.MaxLevel, param, null, !_IsEditMode);
                }
            }
            else
            {
                if (_IsEditMode)
                {
                    if (param == null) param = new dict<string, object>();
                    _Template.network.LoadRepeaters(_Template.MaxLevel, param, _ViewModel, !_IsEditMode);
                }
                else
                {
                    if (param == null) param = new dict<string, object>();
                    _Template.network.LoadRepeaters(_Template.MaxLevel, param, null, !_IsEditMode);
                }
            }
            // The property form is optional; it is enabled only in edit mode and always receives
            // the current network.
            if (GlobalObject.PropertyForm != null)
            {
                GlobalObject.PropertyForm.SetEnabled(_IsEditMode);
                GlobalObject.PropertyForm.SetNet(_Template.network);
            }
            SetStartEndPoint(_Template.Node1, _Template.Node2);
            this.ResumeLayout(false);

            return true;
        }

        /// <summary>
        /// Drops the template and resets the view to origin, zoom 1, rotation 0 and tilt 90, then
        /// schedules a full repaint.
        /// </summary>
        public void Clear()
        {
            _Template = null;
            MapCenter = new PointF(0, 0);
            zoom = 1f;
            Rotation = 0;
            RotationF = 90d;
            SetMapInvalidate();
        }

        public void SetData(Template template, dict<string, object> param = null, Dictionary<MapViewEnum.TemplateType, bool> viewMode = null)
        {
            // param is stored before LoadData because LoadData reads it.
            this.param = param;
            // isSameTemplate is true when the same template is set again. In that case the current
            // view is kept instead of being re-centred or restored from the template.
            bool isSameTemplate = _Template == template;
            _Template = template;
            _ViewModel = viewMode;
            // With a null template nothing below runs, so the status labels keep their old text.
            if (!LoadData()) return;
            if (!isSameTemplate)
            {
                // A new template without a saved view is fitted to its nodes; otherwise the saved
                // view options replace mapOption.
                if (_Template.view == null) InitCenter();
                else
                {
                    mapOption = _Template.view.Copy();
                    SetMapInvalidate();
                }
            }
            // Calls the 刷新楼层ToolStripMenuItem_Click handler directly with sender 1, then shows
            // center to 2 decimals and zoom to 3.
            刷新楼层ToolStripMenuItem_Click(1, new EventArgs());
            label_center.Text = "center：(" + MapCenter.X.ToString("0.00") + " ，" + MapCenter.Y.ToString("0.00") + "）";
            label_zoom.Text = "Zoom：" + zoom.ToString("0.000");
            toolStripStatusLabel_rotation.Text = "Rotation：(" + Rotation.ToString("0") + "，" + RotationF.ToString("0") + ")";

        }

        /// <summary>
        /// Centers on the mean of node positions and picks the largest zoom that fits the bounding
        /// box, clamped to MinZoom..MaxZoom. Example: nodes (0,0) and (100,50) on an 800x400 map
        /// give zoom min(8,8)=8 and center (50,25). With no nodes the box stays inverted, the zoom
        /// is negative and becomes MinZoom, and the center stays (0,0).
        /// </summary>
        private void InitCenter()
        {
            // This local shadows the MapCenter property until the final assignment.
            PointF MapCenter = new PointF(0, 0);
            float minX, minY, maxX, maxY;
            // Sentinels that any real coordinate replaces on the first node.
            minX = minY = 1e11f;
            maxX = maxY = -1e11f;
            float wTotal, hTotal;//X轴和Y轴上数据总长度
            foreach (NodeViewModel node in _Nodes)
            {
                MapCenter.X += node.X;
                MapCenter.Y += node.Y;

                if (minX > node.X) minX = node.X;
                if (minY > node.Y) minY = node.Y;
                if (maxX < node.X) maxX = node.X;
                if (maxY < node.Y) maxY = node.Y;

            }
            wTotal = (maxX - minX);
            hTotal = maxY - minY;

            // A zero-width or zero-height box yields an infinite ratio, so Math.Min takes the
            // other axis; if both are zero the infinity is clamped to MaxZoom.
            zoom = Math.Min(map.Width / wTotal, map.Height / hTotal);
            zoom = Math.Max(zoom, MinZoom);
            zoom = Math.Min(zoom, MaxZoom);
            Rotation = 0;
            RotationF = 90d;
            if (_Nodes.Count > 0)
            {
                MapCenter.X /= _Nodes.Count;
                MapCenter.Y /= _Nodes.Count;
            }
            this.MapCenter = MapCenter;
        }
        /// <summary>
        /// Does not paint. It marks a full repaint, recomputes the visible world bounds from the
        /// bottom-left and top-right screen corners, and sets _timerDraw so the next timer tick
        /// repaints. Many calls before a tick therefore cost a single repaint.
        /// </summary>
        public void SetMapInvalidate()
        {
            _needPaintAll = true;
            PMin_Show = ScreenToMap(new PointF(0, map.Height), 0f);
            PMax_Show = ScreenToMap(new PointF(map.Width, 0), 0f);
            _timerDraw = true;
        }


        public void SetStartEndPoint(string node1, string node2)
        {
            _StartPoint = node1;
            _EndPoint = node2;
            SetMapInvalidate();
        }
        /// <summary>
        /// 俯视角度 is stored as RotationF, the same value that right-drag changes and clamps to 0..90.
        /// </summary>
        public void Set3DView(bool is3Dview, double 俯视角度)
        {
            RotationF = 俯视角度;
            this.is3Dview = is3Dview;
            SetMapInvalidate();
        }
        public void SetRotation(double d)
        {
            this.Rotation = d;
            this.SetMapInvalidate();
        }

        bool _needPaintAll
        {
            get { return __needpaintall; }
            set { __needpaintall = value; }
        }
        /// <summary>
        /// Returns num+1 points on the unit circle, spaced 2π/num apart, with the last set equal to
        /// the first so the outline closes exactly despite float rounding. Example num=4:
        /// (1,0),(0,1),(-1,0),(0,-1),(1,0).
        /// </summary>
        PointF[] getCurclePoints(int num = 36)
        {
            PointF[] ps = new PointF[num + 1];
            float avgArc = 0f;
            for (int i = 0; i < ps.Length; i++)
            {
                float x = (float)Math.Cos(avgArc), y = (float)Math.Sin(avgArc);
                ps[i] = new PointF(x, y);
                avgArc += (float)(Math.PI * 2 / num);
            }
            ps[num] = ps[0];
            return ps;
        }
        /// <summary>
        /// Each tick re-enables the hover check, so hover hit-testing in mapMouseMove runs at most
        /// once per tick. A pending repaint waits until the map is Ready and is retried on later
        /// ticks.
        /// </summary>
        private void timer_draw_Tick(object sender, EventArgs e)
        {
            this._mouseHoverCheckFlag = true;
            if (_timerDraw)
            {
                if (map.Status == DrawingStatus.Ready)
                {
                    map.Invalidate();
                    CubeView.Invalidate();
                    _timerDraw = false;
                }
            }
        }

        /// <summary>
        /// A size change alters the screen corners, so the visible world bounds must be recomputed.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetMapInvalidate();
        }
        /// <summary>
        /// Records the press position in screen and world coordinates, then picks a mode by button.
        /// A left press while inserting only records positions. Modifier tests use ==, so
        /// Ctrl+Shift together counts as neither.
        /// </summary>
        void mapMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _ClickStartPos = new PointF(e.X, e.Y);
            DragStartPos = ScreenToMap(new PointF(e.X, e.Y), 0f);//工具坐标

            mousePosition = _MousePosition = ScreenToMap(new PointF(e.X, e.Y), 0f);

            if (e.Button == MouseButtons.Left && this._isInsertingObject)
            {
            }
            else if (e.Button == MouseButtons.Middle || e.Button == MouseButtons.XButton2)
            {
                // Middle or XButton2 with Ctrl or Shift starts a drag; otherwise it pans, saving
                // the cursor, center and options so they can be used when the pan ends.
                if ((ModifierKeys == Keys.Control || ModifierKeys == Keys.Shift))
                {
                    DragStartPos = ScreenToMap(new PointF(e.X, e.Y), 0f);
                    _isDragging = true;
                }
                else
                {
                    this._lastCursor = this.Cursor;
                    this.Cursor = Cursors.SizeAll;
                    MapCenter0 = MapCenter;
                    mapOption0 = this.mapOption.Copy();
                    _isPanning = true;
                }
            }
            else if (e.Button == MouseButtons.Left && _mouseState == MapViewEnum.MouseState.选择)
            {
                // Shift+left adds a polygon vertex in world coordinates, clearing old points when
                // a new polygon starts. A plain left press is ignored while a polygon is in
                // progress.
                if (ModifierKeys == Keys.Shift)
                {
                    PointF WorldPoint = ScreenToMap(new PointF(e.X, e.Y), 0f);

                    if (!_isDrawingPolygon)
                    {
                        polygonPoints.Clear();
                        _isDrawingPolygon = true;
                    }
                    polygonPoints.Add(WorldPoint);
                    mousePosition = _MousePosition = ScreenToMap(new PointF(e.X, e.Y), 0f);
                    SetMapInvalidate();
                }
                else
                {
                    if (_isDrawingPolygon)
                    {
                        return;
                    }
                    else
                    {
                        if (_IsEditMode && selectedObjs.Count >= 1)
                        {
                            // In edit mode a press within 15 pixels of a selected node's screen
                            // position starts moving the selection. The first such node becomes
                            // the operated node, and its Position3D is kept as the undo value.
                            foreach (var node in selectedNodes)
                            {
                                PointF wp = this.WorldPointToMapPoint(node, null);
                                PointF p3 = MapToScreen(wp, 0);
                                if (Get_dist(new PointF(e.X, e.Y), p3) < 15)
                                {
                                    this._NewNet.Nodes.AddRange(selectedNodes);
                                    this._NewNet.Links.AddRange(selectedLinks);
                                    this._isMovingObject = true;
                                    _OperaNode = node;
                                    _undoOldValue = node.Position3D;
                                    break;
                                }
                            }
                        }
                        // A press that starts no move begins a drag from the world point under the
                        // cursor.
                        if (!_isMovingObject)
                        {
                            DragStartPos = ScreenToMap(new PointF(e.X, e.Y), 0f);
                            _isDragging = true;
                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Left && _mouseState == MapViewEnum.MouseState.设置背景图片D)
            {
                // Background placement is one-shot: the mode returns to 选择, and the corner is
                // taken at the template's BackGroundElev.
                _mouseState = MapViewEnum.MouseState.选择;
                DragStartPos = ScreenToMap(new PointF(e.X, e.Y), 0f);
                BackGroudPicLeftPos = MapPointToWorldPoint(ScreenToMap(new PointF(e.X, e.Y), 0f), _Template.BackGroundElev);
                _isSettingBackGroundPictur = true;
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right press stores the start screen point, yaw and tilt; mapMouseMove computes
                // rotation from these rather than adding up per-move steps.
                RotaStartPos = new PointF(e.X, e.Y);
                Rotation0 = Rotation;
                俯视角度_start = RotationF;
                this._lastCursor = this.Cursor;
                this.Cursor = Cursors.Hand;
                mapOption0 = this.mapOption.Copy();

                _isRotating = true;
            }
        }
        /// <summary>
        /// Even-odd ray casting: each edge that straddles the point's horizontal line toggles the
        /// result when the point lies left of the crossing. Horizontal edges fail the straddle
        /// test, so the division never sees zero, and an empty list returns false. Example: the
        /// square (0,0),(10,0),(10,10),(0,10) with point (5,5) toggles only on the x=10 edge,
        /// giving true.
        /// </summary>
        private bool IsPointInPolygon(PointF point, List<PointF> polygon)
        {
            int nCount = polygon.Count;
            bool nCross = false;

            for (int i = 0, j = nCount - 1; i < nCount; j = i++)
            {
                PointF p1 = polygon[i], p2 = polygon[j];
                if ((p1.Y > point.Y) != (p2.Y>point.Y) &&
                            (point.X < ((p2.X - p1.X) * (point.Y - p1.Y)) / (p2.Y - p1.Y) + p1.X))
                    nCross = !nCross;
            }
            return nCross;
        }
        /// <summary>
        /// Starts insertion mode with a zero undo value, so mouse moves set OffSet to the cursor's
        /// absolute world position at the elevation of the node whose ID is temp.Node1.
        /// </summary>
        public void InsertNet(Template temp)
        {
            this._isInsertingObject = true;
            this._newTemplate = temp;
            _undoOldValue = new PointF3D(0f, 0f, 0f);
            _OperaNode = temp.network.Nodes.Find(node => node.ID == temp.Node1);
        }

        /// <summary>
        /// Only the first matching mode is handled, in this order: moving, painting, panning,
        /// drag/polygon/background, rotating, inserting.
        /// </summary>
        void mapMouseMove(MouseEventArgs e)
        {
            bool needredraw = false;
            _MousePosition = ScreenToMap(new PointF(e.X, e.Y), 0f);
            if (_isMovingObject)
            {
                // OffSet is the cursor's world point at the operated node's elevation minus its
                // start position; infinite projections are skipped and keep the previous offset.
                PointF p = MapPointToWorldPoint(_MousePosition, _OperaNode.Elev);
                var oldValue = (PointF3D)_undoOldValue;
                if (!float.IsInfinity(p.X) && !float.IsInfinity(p.Y))
                    _newTemplate.OffSet = new PointF3D(p.X - oldValue.X, p.Y - oldValue.Y, 0f);
                GlobalObject.PropertyForm.propertyGrid.Refresh();
                needredraw = true;
            }
            else if (_isPainting)
            {
                needredraw = true;
            }
            else if (_isPanning)
            {
                // The screen delta since the last move is rotated into map axes and divided by
                // zoom, so the map follows the cursor.
                PointF pd = GetRotateVector(new PointF(e.X, e.Y), new PointF(_lastMouseX, _lastMouseY));
                MapCenter = new PointF(MapCenter.X - pd.X / Zoom.X, MapCenter.Y - pd.Y / Zoom.Y);
                label_center.Text = "center：(" + MapCenter.X.ToString("0.000") + " ，" + MapCenter.Y.ToString("0.000") + "）";
                needredraw = true;
            }
            else if (_isDragging || _isDrawingPolygon || _isSettingBackGroundPictur)
            {
                this.mousePosition = _MousePosition;
                needredraw = true;
            }
            else if (_isRotating)
            {
                this.mousePosition = _MousePosition;

                // A drag across the full width or height is 450 degrees (180×2.5); Alt locks yaw
                // and Shift locks tilt. Example: 80 pixels right on an 800-pixel map adds 45
                // degrees.
                if (ModifierKeys != Keys.Alt)
                    Rotation = Rotation0 + (e.X - RotaStartPos.X) * 180.0 * 2.5 / map.Width;

                if (ModifierKeys != Keys.Shift)
                    RotationF = 俯视角度_start + (e.Y - RotaStartPos.Y) * 180.0 * 2.5 / map.Height;
                if (RotationF > 90) RotationF = 90;
                if (RotationF < 0) RotationF = 0;
                needredraw = true;
            }
            else if (_isInsertingObject)
            {
                PointF p = MapPointToWorldPoint(_MousePosition, _OperaNode.Elev);
                var oldValue = (PointF3D)_undoOldValue;
                if (!float.IsInfinity(p.X) && !float.IsInfinity(p.Y))
                    _newTemplate.OffSet = new PointF3D(p.X - oldValue.X, p.Y - oldValue.Y, 0f);
                GlobalObject.PropertyForm.propertyGrid.Refresh();
                needredraw = true;
            }

            // Hit-tests within 15 pixels and redraws only when the hovered object changes,
            // clearing the old hover flags first.
            if (_mouseHoverCheckFlag)
            {
                this._mouseHoverCheckFlag = false;
                PointF mousePosition = new PointF(e.X, e.Y);
                IBaseViewModel obj = GetObj_by_ScreenPoint(mousePosition, 15f);

                if ((this.hoveredObjs.Count > 0 && this.hoveredObjs[0] == obj) || (this.hoveredObjs.Count == 0 && obj == null))
                {
                }
                else
                {
                    needredraw = true;
                    this.hoveredObjs.ForEach(o => o.Hovered = false);
                    this.hoveredObjs.Clear();
                    if (obj != null)
                    {
                        obj.Hovered = true;
                        this.hoveredObjs.Add(obj);
                    }
                }
            }

            if (needredraw) SetMapInvalidate();
            label_mouse.Text = "X：" + e.X.ToString("0") + " Y：" + e.Y.ToString("0") + " [Map]X：" + _MousePosition.X.ToString("0.00") + " Y：" + _MousePosition.Y.ToString("0.00");

            // Kept for the next pan delta.
            _lastMouseX = e.X;
            _lastMouseY = e.Y;
        }
        /// <summary>
        /// Half-open test: the left and top edges are inside, the right and bottom edges are not.
        /// Example: for (0,0,10,10), (0,0) is inside and (10,5) is not.
        /// </summary>
        bool RectangContain(RectangleF r, PointF p)
        {
            var x = p.X;
            var y = p.Y;
            return r.X <= x && x < r.X + r.Width && r.Y <= y && y < r.Y + r.Height;
        }
    }
}
