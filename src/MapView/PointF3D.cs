/*
 * Mutable 3D point used for template offsets and for placing expanded repeater copies at an
 * elevation.
 */
namespace Hydro.MapView
{
    /// <summary>
    /// 三维点：X、Y 为平面坐标，Z 为高程。
    /// </summary>
    public class PointF3D
    {
        public PointF3D(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }
}
