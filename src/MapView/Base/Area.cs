namespace Hydro.MapView.Base
{
    /// <summary>区域（地图的区域列表只保存此类型）</summary>
    public class Area { }
}
