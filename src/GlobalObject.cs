/*
 * Static holders that the host sets at startup, so other code can reach the map and the property
 * panel, plus two selection flags.
 */
namespace Hydro.MapUI
{
    /// <summary>宿主程序设置的全局对象：地图、属性面板与选择锁定/过滤状态</summary>
    public static class GlobalObject
    {
        public static PropertyForm PropertyForm { get; set; }
        public static MapViewer map { get; set; }
        public static bool LockSelect { get; set; }
        public static bool ApplyFilter { get; set; }
    }
}
