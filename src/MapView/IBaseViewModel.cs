/*
 * Shared contract for nodes and links on the map: selection, visibility, tags, a settable 2D
 * position and a read-only elevation. MapObject supplies the ID.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Hydro.MapView
{
    /// <summary>
    /// 地图上可选择、可隐藏、可打标签的对象（节点与管线）。
    /// </summary>
    public interface IBaseViewModel
    {
        string ID { get; }
        TagList Tags { get; set; }
        bool Hovered { get; set; }
        bool Selected { get; set; }
        bool Visible { get; set; }
        PointF Position { get; set; }
        float Elev { get; }
        bool isNode();
    }

    /// <summary>标签列表，例如楼层标签 "3楼"</summary>
    public class TagList : List<string> { }

    /// <summary>有ID的管网对象</summary>
    public class MapObject
    {
        public string ID { get; set; }
    }
}
