/*
 * Delegates and enums for drawing and mouse input. In MouseState, many names are aliases for one
 * value, so comparisons cannot tell them apart. Every selection-style state equals NonDraw, each
 * Create name equals its node or pipe kind, and CreateULpipe equals PipeZ.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Hydro.MapView
{
    public delegate void DrawDelegate(Graphics g, Template template);
    public delegate void MouseDelegate(MouseEventArgs e);
    public enum DrawingMode { All }
    public enum DrawingStatus { Ready, drawingBase, drawingPic, drawingNet, drawingNetNew, drawingOthers }

    public static class MapViewEnum
    {
        /// <summary>
        /// 鼠标状态。选择类的状态（移动、拖拽、选择、普通）是同一个值；创建节点类与绘制开关同值；
        /// 创建管线类进入管线绘制分支，由 AddLink 区分。
        /// </summary>
        public enum MouseState
        {
            NonDraw = 0,
            Default = NonDraw,
            Selection = NonDraw,
            选择 = NonDraw,
            MoveMap = NonDraw,
            DragMap = NonDraw,
            /// <summary>
            /// Implicit values continue after the last explicit one. This member is 1, Junction is
            /// 2 and Meter is 3, up to CreateRepeater at 13, so inserting a member shifts every
            /// later value.
            /// </summary>
            设置背景图片D,
            AdjustPic = 设置背景图片D,
            Junction,
            CreateJunction = Junction,
            Meter,
            CreateMeter = Meter,
            Reservoir,
            CreateReservoir = Reservoir,
            Tank,
            CreateTank = Tank,
            Pipe,
            CreatePipe = Pipe,
            PipeH,
            PipeZ,
            CreateULpipe = PipeZ,
            创建子网络管线 = PipeZ,
            PipePoints,
            PipePointsLine,
            CreateValve,
            CreatePump,
            CreateRepeater,
        }
        public enum MapObjectType { NONE, Junction, Reservoir, Tank, Pipe, Valve, Repeater, Meter, Pump, Nozzle }
        public enum TemplateType { 总图 }
    }
}
