/*
 * Hosts an interactive 2D/3D viewer for a hydraulic network template, with a small orientation
 * cube beside the main map. Its geometry has three steps: a world point is shifted by an optional
 * offset, turned in-plane by Rotation about MapCenter, then tilted by the view angle RotationF
 * using its elevation. MapPointToWorldPoint undoes those steps in reverse order to turn a picked
 * point back into world coordinates. Zoom, centre, rotation and edit mode live in TC.mapOption,
 * and their setters also refresh the status labels. MapViewer_Load fills the colour pickers, wires
 * both views to the same draw delegates, and builds the cube faces that IsFaceVisibleToCamera
 * matches by name.
 */
using Hydro.MapView;
using Hydro.MapView.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using static Hydro.MapView.MapViewEnum;
using Hydro.Core.Model;
using Hydro.CommonBase;
namespace Hydro.MapUI
{
    public partial class MapViewer : UserControl
    {
        #region 构造函数
        /// <summary>
        /// Shared container for the main map: the template, new-template buffer and mapOption that
        /// most properties below read and write.
        /// </summary>
        TContainer TC = new TContainer();
        public MapViewer(bool showToolBar = false)
        {
            // The showToolBar setter runs before InitializeComponent here, which is why it checks
            // panel1 for null before touching it.
            this.showToolBar = showToolBar;
            InitializeComponent();
            // MapCenter and zoom write into mapOption and set status labels that
            // InitializeComponent creates, so these assignments must come after it.
            MapCenter = PointF.Empty;
            zoom = 1f;
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }
        /// <summary>
        /// Unlike the overload above, this constructor leaves DoubleBuffered unchanged and turns
        /// the toolbar off.
        /// </summary>
        public MapViewer()
        {
            showToolBar = false;
            InitializeComponent();
            MapCenter = PointF.Empty;
            zoom = 1f;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        public void SetEditMode(bool isEditMode)
        {
            _IsEditMode=isEditMode;
        }

        private void MapViewer_Load(object sender, EventArgs e)
        {
            // Visibility is applied again here because the flags may have been set before the
            // child controls existed.
            panel1.Visible = _showToolBar;
            statusStrip1.Visible = _showStatusBar;

            //颜色方案：前面为节点类型，其余为管线类型
            cb_Node_Colour.Items.Clear();
            cb_Link_Colour.Items.Clear();
            // The link picker starts with default(ColourType) as an extra first entry, so its
            // indices do not line up with the enum order.
            cb_Link_Colour.Items.Add(default(ColourType));
            int index = 0;
            foreach (ColourType colourType in Enum.GetValues(typeof(ColourType)))
            {
                // Enum positions 0 through NodeTypeCount, inclusive, go to the node picker and
                // every later value goes to the link picker. With NodeTypeCount = 3, the first
                // four values are node schemes.
                if (index <= Colour.NodeTypeCount)
                    cb_Node_Colour.Items.Add(colourType);
                else
                    cb_Link_Colour.Items.Add(colourType);
                index++;
            }
            cb_Node_Colour.SelectedIndex = 0;
            cb_Link_Colour.SelectedIndex = 0;

            // The draw and mouse delegates are passed in a fixed order: draw, draw, background,
            // auxiliary, then down, move, up and wheel. Map.Init expects each slot in its place.
            map.Init(TC,
                new DrawDelegate[] { Draw, Draw, DrawBackGroud, DrawAuxiliary },
                new MouseDelegate[] { mapMouseDown, mapMouseMove, mapMouseUp, mapMouseWheel });

            //视角立方体，每个面为一个区域
            TContainer cubeContainer = new TContainer();
            // The cube gets its own container, so its template and areas never mix with the
            // network in TC.
            cubeContainer.template = new Template();
            cubeContainer.template.network = new MapViewNetWork();
            cubeContainer.template.network.Areas = new List<AreaViewModel>();
            Cube cube = new Cube();
            foreach (var face in cube.FacesVertices)
            {
                AreaViewModel area = new AreaViewModel();
                // Face keys 1 to 6 become area IDs. The Name assigned in the switch must match the
                // strings IsFaceVisibleToCamera tests, or that face is never reported as visible.
                area.ID = face.Key.ToString();
                area.InnerNodes = new List<NodeViewModel>();
                switch (face.Key)
                {
                    case 1:
                        area.color = Color.Red;
                        area.Name = "右";
                        break;
                    case 2:
                        area.color = Color.SkyBlue;
                        area.Name = "左";
                        break;
                    case 3:
                        area.color = Color.Green;
                        area.Name = "后";
                        break;
                    case 4:
                        area.color = Color.DarkBlue;
                        area.Name = "前";
                        break;
                    case 5:
                        area.color = Color.Purple;
                        area.Name = "上";
                        break;
                    case 6:
                        area.color = Color.Orange;
                        area.Name = "下";
                        break;
                    // Any key outside 1 to 6 gets white and no name, so IsFaceVisibleToCamera
                    // returns false for it.
                    default:
                        area.color = Color.White;
                        break;
                }
                // Each cube vertex becomes a node, with Z stored as elevation so the same
                // projection code can place it.
                foreach (PointF3D vertex in face.Value)
                {
                    NodeViewModel node = new NodeViewModel();
                    node.X = vertex.X;
                    node.Y = vertex.Y;
                    node.Elev = vertex.Z;
                    area.InnerNodes.Add(node);
                }
                cubeContainer.template.network.Areas.Add(area);
            }

            // The cube shares the map's draw delegates and wheel handler but has its own down,
            // move and up handlers.
            CubeView.Init(cubeContainer,
                new DrawDelegate[] { Draw, Draw, DrawBackGroud, DrawAuxiliary },
                new MouseDelegate[] { CubeViewMouseDown, CubeViewMouseMove, CubeViewMouseUp, mapMouseWheel });
        }

        private MapDimensions mapOption0 = new MapDimensions();
        #region 属性
        /// <summary>
        /// Reads and writes TC's options object directly. zoom, Rotation, MapCenter and the other
        /// view properties all depend on it being non-null.
        /// </summary>
        public MapDimensions mapOption { get { return TC.mapOption; } set { TC.mapOption = value; } }

        List<IBaseViewModel> hoveredObjs = new List<IBaseViewModel>();//悬浮指向的对象清单，当移开鼠标时可将其设置为空（仅在即将变为空时意外）
        public List<IBaseViewModel> selectedObjs = new List<IBaseViewModel>();//选择的对象清单，要么存储空值要么存储一个值，未来若存储多个值，则意味着进行批量调整
        [Browsable(false)]
        public Template? _newTemplate { get { return TC.newTemplate; } set { TC.newTemplate = value; } }

        [Browsable(false)]
        public Template? _Template { get { return TC.template; } set { TC.template = value; label_file.Text = TC.template?.filePath; } }
        private List<NodeViewModel> selectedNodes
        {
            // Builds a new filtered list on every read, so adding to or removing from the result
            // leaves selectedObjs unchanged.
            get { return selectedObjs.FindAll(o => o is NodeViewModel).Select(o => (NodeViewModel)o).ToList(); }
        }
        private List<LinkViewModel> selectedLinks
        {
            get { return selectedObjs.FindAll(o => o is LinkViewModel).Select(o => (LinkViewModel)o).ToList(); }
        }
        private MapViewEnum.MouseState _mouseState = MouseState.MoveMap;//考察鼠标状态来确定将要做出何种操作

        /// <summary>
        /// Creates the new-template buffer and its network on first access, so callers never see
        /// null.
        /// </summary>
        private MapViewNetWork _NewNet
        {
            get
            {
                if(_newTemplate == null) _newTemplate = new Template();
                if(_newTemplate.network == null) _newTemplate.network = new MapViewNetWork();

                return _newTemplate.network;
            }
        }
        [Browsable(false)]
        public bool _IsEditMode
        {
            // Falls back to true when mapOption is null.
            get { return mapOption?.isEditMode??true; }
            set
            {
                toolStripComboBox_浏览模式.Text = value ? "编辑模式" : "浏览模式";
                // The menu and button toggles below read the getter rather than value, so with no
                // mapOption they follow the getter's default of true.
                if (mapOption != null) mapOption.isEditMode = value;
                转换为ToolStripMenuItem.Visible = _IsEditMode;
                toolStripSeparator9.Visible = _IsEditMode;
                删除ToolStripMenuItem.Visible = _IsEditMode;
                删除ToolStripMenuItem1.Visible = _IsEditMode; 
                复制ToolStripMenuItem.Visible = _IsEditMode;
                复制ToolStripMenuItem1.Visible = _IsEditMode;
                粘贴ToolStripMenuItem.Visible = _IsEditMode;
                粘贴ToolStripMenuItem1.Visible = _IsEditMode;               
                设置长度ToolStripMenuItem.Visible = _IsEditMode;
                设为关闭ToolStripMenuItem.Visible = _IsEditMode;
                设为立管点ToolStripMenuItem.Visible = _IsEditMode;
                对齐ToolStripMenuItem.Visible = _IsEditMode;
                对齐ToolStripMenuItem1.Visible = _IsEditMode;
                toolStripButton_新建节点.Enabled = _IsEditMode;
                toolStripButton_新建管线.Enabled = _IsEditMode;
                toolStripButton_新建立管.Enabled = _IsEditMode;
                toolStripButton_添加水库.Enabled = _IsEditMode;
                toolStripButton_添加水池.Enabled = _IsEditMode;
                toolStripButton_添加水表.Enabled = _IsEditMode;
                toolStripButton_添加阀门.Enabled = _IsEditMode;
                toolStripButton_重复器.Enabled = _IsEditMode;
            }
        }
        [Browsable(false)]
        public float Link_multiply
        {
            // These values come from the template's own mapOption, not TC.mapOption. Without a
            // template or options the getter returns 1 and the setter does nothing.
            get { if (_Template == null || _Template.mapOption == null) return 1; else return _Template.mapOption.Link_multiply; }
            set { if (_Template == null || _Template.mapOption == null) return; _Template.mapOption.Link_multiply = value; }
        }
        [Browsable(false)]
        public float junction_multiply
        {
            get { if (_Template == null || _Template.mapOption == null) return 1; else return _Template.mapOption.junction_multiply; }
            set { if (_Template == null || _Template.mapOption == null) return; _Template.mapOption.junction_multiply = value; }
        }
        [DisplayName("显示阀门")]
        public bool _ShowValve
        {
            // With no template or options both flags read true and assignments are ignored.
            get { if (_Template == null || _Template.mapOption == null) return true; else return _Template.mapOption._ShowValve; }
            set { if (_Template == null || _Template.mapOption == null) return; _Template.mapOption._ShowValve = value; }
        }
        [DisplayName("显示节点")]
        public bool _ShowJunction
        {
            get { if (_Template == null || _Template.mapOption == null) return true; else return _Template.mapOption._ShowJunction; }
            set { if (_Template == null || _Template.mapOption == null) return; _Template.mapOption._ShowJunction = value; }
        }

        private string? _filePath
        {
            get
            {
                if (string.IsNullOrEmpty(_Template?.filePath)) return null;
                // Leading backslashes are trimmed first because Path.Combine returns a rooted
                // second argument unchanged. For example, "\maps\a.inp" becomes "maps\a.inp" and
                // then resolves under the current working directory.
                string _changeToFilePath = _Template.filePath.TrimStart('\\');
                return Path.Combine(Directory.GetCurrentDirectory(), _changeToFilePath);
            }
        }
        private MapViewNetWork? _Network
        {
            get
            {
                return _Template?.network;
            }
        }
        [Browsable(false)]
        public List<NodeCalcModel> _Nodes
        {
            get
            {
                // When there is no network this returns a new empty list each time, so items added
                // to it are lost.
                return _Network?.Nodes ?? new List<NodeCalcModel>();
            }
        }
        [Browsable(false)]
        public List<LinkCalcModel> _Links
        {
            get
            {
                return _Network?.Links ?? new List<LinkCalcModel>();
            }
        }
        /// <summary>
        /// Backing list kept on the control itself, separate from the template's network areas.
        /// </summary>
        private List<Area> _areas = new List<Area>();
        [Browsable(false)]
        public List<Area> _Areas
        {
            get
            {
                return _areas;
            }
        }

        //原始的地图参数
        double Rotation0 = 0;
        #endregion


        #region Get/Set属性
        bool is3Dview = false;
        [DisplayName("缩放系数")]
        public float zoom
        {
            get
            {
                return mapOption.zoom;
            }
            set
            {
                // The label shows three decimals; a zoom of 2.5 displays as "Zoom：2.500".
                label_zoom.Text = "Zoom：" + value.ToString("0.000");
                mapOption.zoom = value;
            }
        }
        [DisplayName("旋转角度")]
        public double Rotation
        {
            get
            {
                return mapOption.rotation;
            }
            set
            {
                // The angle is wrapped into the range -180 to 180. C# % keeps the sign of the
                // dividend, so 370 becomes 10, 270 becomes -90 and -200 becomes 160.
                // IsFaceVisibleToCamera relies on this range.
                value = value % 360;
                if (value > 180)
                {
                    value -= 360;
                }
                else if (value < -180)
                {
                    value += 360;
                }
                mapOption.rotation = value;
                // The label reads the getters after the store, so it shows the wrapped rotation
                // and the current view angle.
                toolStripStatusLabel_rotation.Text = "Rotation：(" + Rotation.ToString("0") + "，" + RotationF.ToString("0") + ")";
            }
        }
        [Browsable(false)]
        public PointF MapCenter
        {
            get
            {
                return mapOption.Center;
            }
            set
            {
                label_center.Text = "center：(" + value.X.ToString("0.00") + " ，" + value.Y.ToString("0.00") + "）";
                mapOption.Center = value;
            }
        }
        public bool Lock2DView
        {
            get
            {
                return mapOption.Lock2DView;
            }
            set
            {
                mapOption.Lock2DView = value;
            }
        }
        double 俯视角度_start = 90.0f;


        [DisplayName("俯视角度")]
        public double RotationF
        {
            get
            {
                return mapOption.rotationF;
            }
            set
            {
                mapOption.rotationF = value;
            }
        }
        [Browsable(false)]
        public double 俯视弧度 { get { return RotationF / 180 * Math.PI; } }

        [Browsable(false)]
        public PointF Zoom
        {
            get
            {
                // Y is negated so world Y growing upward maps to screen Y growing downward.
                return new PointF(zoom, -zoom);
            }
        }
        PointF Z(float z)
        {
            // Always returns the origin, so the z argument of MapToScreen does not move the screen
            // point.
            return new PointF(0, 0);
        }
        #endregion


        //定义地图屏幕与世界坐标转换方式
        private PointF MapToScreen(PointF mapPos, float z = 0)
        {
            // Integer halves of the control size. For an 801-pixel-wide map the centre column is
            // 400.
            int mapMidWidth = map.Width / 2;
            int mapMidHeight = map.Height / 2;

            // Worked example: map 800×600, centre (100,50), zoom 2, point (110,40) gives screen X
            // (10)·2+400 = 420 and screen Y (-10)·(-2)+300 = 320.
            float screenX = (mapPos.X - MapCenter.X) * Zoom.X + mapMidWidth + Z(z).X;
            float screenY = (mapPos.Y - MapCenter.Y) * Zoom.Y + mapMidHeight + Z(z).Y;

            return new PointF(screenX, screenY);
        }

        //绕地图中心平面旋转类似轴旋转功能
        private PointF Get平面旋转Point(PointF p, PointF MapC)
        {
            PointF ZX = MapC;
            // Counter-clockwise rotation by Rotation degrees about MapC. With Rotation 90 and MapC
            // at the origin, (1,0) maps to about (0,1).
            double f平面角度 = Rotation * Math.PI / 180;
            float 上X = (float)(+Math.Cos(f平面角度) * (p.X - ZX.X) - Math.Sin(f平面角度) * (p.Y - ZX.Y) + ZX.X);
            float 上Y = (float)(+Math.Sin(f平面角度) * (p.X - ZX.X) + Math.Cos(f平面角度) * (p.Y - ZX.Y) + ZX.Y);
            return new PointF(上X, 上Y);
        }

        private PointF Get平面还原Point(PointF p, PointF MapC)
        {
            PointF ZX = MapC;
            // Same formula with the angle negated, so it exactly undoes Get平面旋转Point about the
            // same centre.
            double f平面角度 = -Rotation * Math.PI / 180;
            float 上X = (float)(+Math.Cos(f平面角度) * (p.X - ZX.X) - Math.Sin(f平面角度) * (p.Y - ZX.Y) + ZX.X);
            float 上Y = (float)(+Math.Sin(f平面角度) * (p.X - ZX.X) + Math.Cos(f平面角度) * (p.Y - ZX.Y) + ZX.Y);
            return new PointF(上X, 上Y);
        }

        private PointF Get俯视角旋转Point(PointF p, float z, PointF MapC)
        {
            PointF ZX = MapC;

            double f俯视角度 = 俯视弧度;
            float myh = (float)Math.Sin(f俯视角度);
            float myc = (float)Math.Cos(f俯视角度);

            float 下X = p.X;
            // Y is scaled by sin of the view angle about the centre, then shifted by cos times
            // elevation. At 90° the height has no effect; at 45° a node 10 units high rises about
            // 7.07.
            float 下Y = (float)(myh * (p.Y - ZX.Y) + ZX.Y) + myc * (z);
            return new PointF(下X, 下Y);
        }
        private PointF Get俯视角还原Point(PointF p, float z, PointF MapC)
        {
            PointF ZX = MapC;

            double f俯视角度 = 俯视弧度;
            float myh = (float)Math.Sin(f俯视角度);
            float myc = (float)Math.Cos(f俯视角度);


            float 下X = p.X;
            // Inverts the tilt by removing the height term and dividing by sin of the view angle.
            // X is unchanged in both directions.
            float 下Y = (p.Y - ZX.Y - myc * (z)) / myh + ZX.Y;
            return new PointF(下X, 下Y);
        }

        /// <summary>
        /// Rotates the vector from p0 to p by Rotation without adding p0 back, so it gives a
        /// rotated direction rather than a position.
        /// </summary>
        private PointF GetRotateVector(PointF p, PointF p0)
        {
            //平面旋转，隐藏俯视棱柱
            double f上角度 = Rotation * Math.PI / 180;
            float 上X = (float)(+Math.Cos(f上角度) * (p.X - p0.X) - Math.Sin(f上角度) * (p.Y - p0.Y));
            float 上Y = (float)(+Math.Sin(f上角度) * (p.X - p0.X) + Math.Cos(f上角度) * (p.Y - p0.Y));

            return new PointF(上X, 上Y);
        }



        //将世界坐标转换为地图像素点
        private PointF WorldPointToMapPoint(PointF point, float z, PointF3D? offset = null)
        {
            //    //单点转换函数：
            //    //点坐标:Point，点高程：Z，绕中心原点平面角度：Rotation，A3视角:F
            //    //1.平面旋转：
            //    //Point_上 = 平面旋转矩阵*Point
            //    //2.俯视角旋转：
            //    //Point_下.x=Point_上.x
            //    //Point_下.y=sinF*Point_上.y+cosF*h；

            //    //可能需要偏移
            offset = offset ?? new PointF3D(0, 0, 0);
            // The offset shifts X and Y before rotation and adds to the height used in the tilt,
            // so it moves the point in world space.
            point = new PointF(point.X + offset.X, point.Y + offset.Y);

            // Rotation runs before tilt; MapPointToWorldPoint reverses them in the opposite order.
            var p1 = Get平面旋转Point(point, MapCenter);
            var p2 = Get俯视角旋转Point(p1, z + offset.Z, MapCenter);

            return p2;
        }
        private PointF WorldPointToMapPoint(PointF3D point, PointF3D? offset = null)
        {
            return WorldPointToMapPoint(new PointF(point.X, point.Y), point.Z, offset);
        }
        private PointF WorldPointToMapPoint(NodeViewModel junction, PointF3D? offset = null)
        {
            // A null node maps to the origin rather than throwing.
            if (junction == null) return new PointF(0,0);
            var p2 = WorldPointToMapPoint(junction.Position, junction.Elev, offset);
            return p2;
        }
        private PointF CubeWorldPointToMapPoint(NodeViewModel junction, PointF3D? offset = null)
        {
            if (junction == null) return new PointF(0, 0);
            PointF Position = junction.Position;
            float Elev = junction.Elev;
            // The cube turns about the world origin instead of MapCenter, so panning the main map
            // does not move the cube.
            PointF ZX = new PointF(0, 0);
            offset = offset ?? new PointF3D(0, 0, 0);
            Position = new PointF(Position.X + offset.X, Position.Y + offset.Y);
            var p1 = Get平面旋转Point(Position, ZX);
            var p2 = Get俯视角旋转Point(p1, Elev + offset.Z, ZX);

            return p2;
        }

        private List<PointF> WorldPointToMapPoint(LinkViewModel pipe, PointF3D? offset = null)
        {
            List<PointF> list = new List<PointF>();
            // Returns exactly two points, start then end. Intermediate vertices are not included.
            var p = WorldPointToMapPoint(pipe.StartNode, offset);
            list.Add(p);
            p = WorldPointToMapPoint(pipe.EndNode, offset);
            list.Add(p);
            return list;
        }

        private PointF3D GetZZWorldPoint(PointF3D position3D, PointF mousePosition, Vector3 vector3)
        {
            // A straight-up direction is handled as a pure height change by GetLGWorldPoint.
            if (vector3 == new Vector3(0, 0, 1)) { return GetLGWorldPoint(position3D, mousePosition); }

            // The mouse point is unprojected at the anchor's own elevation, so the resulting
            // vector lies in that horizontal plane.
            PointF MapPoint = MapPointToWorldPoint(mousePosition, position3D.Z);
            var vector = new Vector2(MapPoint.X - position3D.X, MapPoint.Y - position3D.Y);
            float X = vector.X;
            float Y = vector.Y;
            float X_ABS = Math.Abs(X);
            float Y_ABS = Math.Abs(Y);

            // Snaps to whichever axis has the larger movement and keeps the anchor's Z. For an
            // offset of (5,-2) only X moves, by +5. When both magnitudes are equal, the Y branch
            // is taken.
            if (X_ABS > Y_ABS)
            {
                if (X > 0)
                {
                    return new PointF3D(position3D.X + Math.Abs(X), position3D.Y, position3D.Z);
                }
                else
                {
                    return new PointF3D(position3D.X - Math.Abs(X), position3D.Y, position3D.Z);
                }
            }
            else
            {
                if (Y > 0)
                {
                    return new PointF3D(position3D.X, position3D.Y + Math.Abs(Y), position3D.Z);
                }
                else
                {
                    return new PointF3D(position3D.X, position3D.Y - Math.Abs(Y), position3D.Z);
                }
            }
        }
        private PointF3D GetLGWorldPoint(PointF3D position3D, PointF p2)
        {
            double f俯视角度 = 俯视弧度;
            float myc = (float)Math.Cos(f俯视角度);

            PointF p1 = WorldPointToMapPoint(position3D);

            // A screen-space vertical gap is turned into an elevation change by dividing by cos of
            // the view angle. At 45° a gap of 10 gives about 14.14.
            float dH = p2.Y - p1.Y;
            float dH_Z = dH / myc; //地理坐标系中的高程


            return new PointF3D(position3D.X, position3D.Y, position3D.Z + dH_Z);

        }


        public PointF3D GetCameraPosition(float distance = 1)
        {
            float engel = (float)Rotation * (float)Math.PI / 180;
            float engelF = (float)RotationF * (float)Math.PI / 180;
            // The first component is d·sinF·cosR, the second d·sinF·sinR and the third d·cosF.
            // With Rotation 0 and RotationF 90 the result is about (d, 0, 0).
            float Z = distance * (float)Math.Sin(engelF) * (float)Math.Cos(engel);
            float X = distance * (float)Math.Sin(engelF) * (float)Math.Sin(engel);
            float Y = distance * (float)Math.Cos(engelF);
            return new PointF3D(Z, X, Y);
        }

        public bool IsFaceVisibleToCamera(AreaViewModel area, PointF3D cameraPosition)
        {
            // Margin in degrees that keeps a face hidden while the view is nearly edge-on to it.
            var a = 5;
            bool visible = false;
            switch (area.Name)
            {
                case "左":
                    // Side faces show only when RotationF is at most 85. Left needs Rotation
                    // between 5 and 175, front between -85 and 85, right between -175 and -5.
                    if (RotationF <= 90 - a && Rotation >= 0 + a && Rotation <= 90 + 90 - a)
                    {
                        visible = true;
                    }
                    break;
                case "前":
                    if (RotationF <= 90 - a && Rotation >= -90 + a && Rotation <= 90 - a)
                    {
                        visible = true;
                    }
                    break;
                case "右":
                    if (RotationF <= 90 - a && Rotation >= -90 - 90 + a && Rotation <= 0 - a)
                    {
                        visible = true;
                    }
                    break;
                case "后":
                    // The back window crosses the ±180 wrap, so it is split into 95 to 180 and
                    // -180 to -95. This relies on Rotation staying in that range.
                    if (RotationF <= 90 - a && (Rotation >= 90 + a && Rotation <= 180 || Rotation >= -180 && Rotation <= -90 - a))
                    {
                        visible = true;
                    }
                    break;
                case "上":
                    // Top shows for RotationF of 5 or more and bottom for -5 or less. With
                    // Rotation 30 and RotationF 60, front, left and top are visible.
                    if (RotationF >= 0 + a)
                    {
                        visible = true;
                    }
                    break;
                case "下":
                    if (RotationF <= 0 - a)
                    {
                        visible = true;
                    }
                    break;

            }
            return visible;
        }

        private PointF MapPointToWorldPoint(PointF3D point)
        {
            return MapPointToWorldPoint(new PointF(point.X, point.Y), point.Z);
        }
        public PointF MapPointToWorldPoint(PointF point, float z = 0)
        {
            //从屏幕获取场景点（使用在绘图的时候）
            var p1 = Get俯视角还原Point(point, z, MapCenter);
            var p2 = Get平面还原Point(p1, MapCenter);

            return p2;
        }
        private PointF GetMapPoint_还原(NodeViewModel junction)
        {
            // Applies the inverse transform to the node's stored position and elevation, treating
            // them as a map point.
            var p2 = MapPointToWorldPoint(junction.Position, junction.Elev);
            return p2;
        }
        #endregion

        private float Get_dist(PointF A, PointF B)
        {
            float dx = A.X - B.X;
            float dy = A.Y - B.Y;
            float dist = (float)Math.Sqrt(dx * dx + dy * dy);
            return dist;
        }
        //返回值屏幕距离B,C线上的投影距离，MaxOff线段最大偏移距离
        private float Get_dist(PointF A, PointF B, PointF C, float MaxOff)
        {
            // The pick distance is the distance to segment BC plus a penalty that is 0 at the
            // midpoint and grows to MaxOff. This favours links whose middle is near the cursor.
            float dist = GetDistanceFromPointAToMidpointOfLineSegmentBC(A, B, C);
            float len = Get_dist(B, C);
            // Short links are treated as at least 5 long so the penalty ratio stays bounded.
            len = len < 5 ? 5 : len;
            // Worked example: len 100 and midpoint distance 20 give 20/100 = 0.2, so off =
            // MaxOff·0.4. Any ratio above 0.5 gives the full MaxOff.
            float off = dist / len > 0.5 ? MaxOff : MaxOff / len * dist * 2;
            // 计算线段向量
            float dx = C.X - B.X;
            float dy = C.Y - B.Y;
            float lineLength = (float)Math.Sqrt(dx * dx + dy * dy);

            if (lineLength == 0)
                return Get_dist(A, B) + off;

            // 计算垂直投影点
            float t = ((A.X - B.X) * dx + (A.Y - B.Y) * dy) / (lineLength * lineLength);
            if (t < 0)
                return Get_dist(A, B) + off;

            if (t > 1)
                return Get_dist(A, C) + off;

            float projX = B.X + t * dx;
            float projY = B.Y + t * dy;
            return Get_dist(A, new PointF(projX, projY)) + off;
        }
        private float GetDistanceFromPointAToMidpointOfLineSegmentBC(PointF A, PointF B, PointF C)
        {
            // 计算 B 和 C 的中点坐标
            PointF midpoint = new PointF((B.X + C.X) / 2, (B.Y + C.Y) / 2);

            // 计算点 A 和中点之间的距离
            float dx = midpoint.X - A.X;
            float dy = midpoint.Y - A.Y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);

            return distance;
        }

        public bool isVisible(PointF MapPos)
        {
            // Inclusive bounds test against the current display rectangle in PMin_Show/PMax_Show.
            if (MapPos.X < PMin_Show.X || MapPos.X > PMax_Show.X || MapPos.Y < PMin_Show.Y || MapPos.Y > PMax_Show.Y) { return false; }
            else return true;
        }

        public bool isVisible(List<PointF> list_MapPos)
        {
            foreach (var MapPos in list_MapPos)
            {
                // A list counts as visible as soon as any one point lies inside; an empty list
                // returns false.
                if (MapPos.X < PMin_Show.X || MapPos.X > PMax_Show.X || MapPos.Y < PMin_Show.Y || MapPos.Y > PMax_Show.Y) { }
                else
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 设置节点颜色
        /// </summary>
        public Colour NodeColour
        {
            set
            {
                // Stores the scheme as chosen, replaces any existing entry of the same type, and
                // records the type in mapOption. mapOption is updated even when the template or
                // its colour list is null.
                ColourType ct = value.Type;
                value.isChoosed = true;
                _Template?.Colours?.RemoveAll(cl => cl.Type == ct);
                _Template?.Colours?.Add(value);
                mapOption.ColourNode = ct;
            }
            // Returns the first chosen entry whose type matches mapOption.ColourNode, or null if
            // there is none.
            private get { return _Template?.Colours?.FirstOrDefault(cl => cl.isChoosed && cl.Type == mapOption.ColourNode); }
        }

        /// <summary>
        /// 设置管线颜色
        /// </summary>
        public Colour LinkColour
        {
            set
            {
                ColourType ct = value.Type;
                value.isChoosed = true;
                _Template?.Colours?.RemoveAll(cl => cl.Type == ct);
                _Template?.Colours?.Add(value);
                mapOption.ColourLink = ct;
            }
            // Same lookup as NodeColour, keyed on mapOption.ColourLink.
            private get { return _Template?.Colours?.FirstOrDefault(cl => cl.isChoosed && cl.Type == mapOption.ColourLink); }
        }

        /// <summary>
        /// 正交模式
        /// </summary>
        bool _isOrtho
        {
            get { return mapOption.IsOrtho; }
            set
            {
                mapOption.IsOrtho = value;
                // The label is refreshed from the stored value, so it always matches mapOption.
                if (mapOption.IsOrtho)
                { label_ZZ.Text = "正交模式:开"; }
                else
                { label_ZZ.Text = "正交模式:关"; }
            }
        }
        double 俯视角度_bak = 45;

        [DisplayName("显示工具栏")]
        public bool showToolBar
        {
            get
            {
                return _showToolBar;
            }
            set
            {
                _showToolBar = value;
                // Null check needed because the constructor can run this setter before
                // InitializeComponent creates panel1.
                if (panel1 != null)
                    panel1.Visible = value;
            }
        }
        [DisplayName("显示状态栏")]
        public bool ShowStatusBar
        {
            get
            {
                return _showStatusBar;
            }
            set
            {
                _showStatusBar = value;
                // Same guard as showToolBar, for when this is set before the status strip exists.
                if (statusStrip1 != null)
                    statusStrip1.Visible = value;
            }
        }
        bool _showToolBar = true;
        bool _showStatusBar = true;
        Dictionary<MapViewEnum.TemplateType, bool> _ViewModel = null;
        #region 鼠标悬浮
        //将悬浮指针抬离对象
        bool _mouseHoverCheckFlag = false; //使用鼠标来确定是否完成鼠标悬浮判定
        bool _timerDraw = false;//是否由交互函数导致的绘制
        #endregion
        #region 火要素相关定义
        bool controlDown = false;

        PointF _MousePosition = new PointF(0, 0);

        NodeViewModel _OperaNode = null;//管线起点拖动时做备份用

        NodeViewModel _select_junction1 = null;//选定的运算节点
        NodeViewModel _select_junction2 = null;//选定的运算节点
        #endregion

        #region 鼠标操作
        public PointF mouseXY = new PointF(0, 0);//这并不是鼠标的实际坐标，而是判定算法的虚拟现实坐标
        DateTime _lastMouseUp = DateTime.Now;
        int doubleClick_Delay = 500;
        #endregion

        #region 新建管线/立管
        bool _isInsertingObject = false;  // 是否正在新建图元
        bool _isMovingObject = false;   // 是否在整体平移对象
        bool _isPastingObject = false;  // 是否在粘贴图元
        object? _undoOldValue = null; // 属性修改前的旧值
        bool recordView = false;
        #endregion
        #region 新建简单多边形
        List<PointF> polygonPoints = new List<PointF>();
        #endregion

        #region 组件布置
        private bool ctrlPressed = false;
        private string _StartPoint = null;
        private string _EndPoint = null;
        private List<LinkViewModel> LinksToFindSource = null;//已知出口行先计算
        private Dictionary<LinkViewModel, List<IBaseViewModel>> Sets = null;
        #endregion

        #region 简化管网结构
        Dictionary<LinkViewModel, bool> Sets_hasSource = null;
        bool _isSettingBackGroundPictur = false;
        bool Buzylock = false;
        #endregion

        Hydro.CommonBase.dict<string, object> param = null;

        private bool _isShowDirection = false;
        bool __needpaintall = false;
        private System.ComponentModel.IContainer components = null;
        bool is45view = true;

        const float MinZoom = 0.01f;
        const float MaxZoom = 10000f;
        PointF PMin_Show;
        PointF PMax_Show;
        PointF _ClickStartPos;
        PointF DragStartPos;
        PointF mousePosition;
        PointF MapCenter0;
        PointF BackGroudPicLeftPos;
        PointF RotaStartPos;
        int _lastMouseX;
        int _lastMouseY;
        bool _isDragging;
        bool _isPanning;
        bool _isRotating;
        bool _isPainting;
        bool _isDrawingPolygon;
        Cursor _lastCursor;
    }
}
