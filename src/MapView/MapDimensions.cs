/*
 * View state for the map: zoom, centre, rotation in the plane, a tilt angle that defaults to 90,
 * and display switches. TContainer bundles one of these with the current template and a template
 * waiting to be inserted.
 */
using System.Drawing;

namespace Hydro.MapView
{
    /// <summary>
    /// 地图视角及显示参数：缩放、中心、平面旋转、俯视角与显示开关。
    /// </summary>
    public class MapDimensions
    {
        public float zoom { get; set; } = 1;
        public PointF Center { get; set; }
        public double rotation { get; set; }
        public double rotationF { get; set; } = 90;
        public bool isEditMode { get; set; } = true;
        public bool Lock2DView { get; set; }
        public bool IsOrtho { get; set; } = true;
        public bool isShowPic { get; set; }
        public ColourType ColourNode { get; set; }
        public ColourType ColourLink { get; set; }
        public float Link_multiply { get; set; } = 1;
        public float junction_multiply { get; set; } = 1;
        public bool _ShowValve { get; set; } = true;
        public bool _ShowJunction { get; set; } = true;
        public bool _ShowStatus { get; set; }
        public bool _ShowFlowDirection { get; set; }

        public MapDimensions Copy()
        {
            // MemberwiseClone copies every field. All fields here are value types, so the copy
            // shares nothing with the original.
            return (MapDimensions)MemberwiseClone();
        }
    }

    /// <summary>
    /// 地图控件共享的数据容器：视角、当前模板与待插入的模板。
    /// </summary>
    public class TContainer
    {
        public MapDimensions mapOption { get; set; } = new MapDimensions();
        public Template newTemplate { get; set; }
        public Template template { get; set; }
    }
}
