/*
 * Polygon area data and the view cube. The cube builds six square faces of side 60, centred on the
 * origin. Each face maps the same four 2D corners into 3D, with one coordinate fixed at plus or
 * minus 30.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Hydro.MapView
{
    /// <summary>多边形区域（视角立方体的面等）</summary>
    public class AreaViewModel
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public List<NodeViewModel> InnerNodes { get; set; } = new List<NodeViewModel>();
        public Color color { get; set; }
        public bool Visible { get; set; } = true;
        public float Elev { get; set; }
        public bool Hovered { get; set; }
    }

    /// <summary>
    /// 视角立方体：以原点为中心的六个面，键 1..6 依次为右、左、后、前、上、下。
    /// </summary>
    public class Cube
    {
        const float A = 30;
        public Dictionary<int, List<PointF3D>> FacesVertices { get; } = new Dictionary<int, List<PointF3D>>
        {
            { 1, Face(p => new PointF3D(A, p.X, p.Y)) },
            { 2, Face(p => new PointF3D(-A, p.X, p.Y)) },
            { 3, Face(p => new PointF3D(p.X, A, p.Y)) },
            { 4, Face(p => new PointF3D(p.X, -A, p.Y)) },
            { 5, Face(p => new PointF3D(p.X, p.Y, A)) },
            { 6, Face(p => new PointF3D(p.X, p.Y, -A)) },
        };
        /// <summary>
        /// The corners run (-A,-A), (A,-A), (A,A), (-A,A), so each face lists its vertices in order
        /// around the square. The lambda picks which axis holds the fixed value.
        /// </summary>
        static List<PointF3D> Face(System.Func<PointF, PointF3D> map)
        {
            var square = new[] { new PointF(-A, -A), new PointF(A, -A), new PointF(A, A), new PointF(-A, A) };
            return square.Select(map).ToList();
        }
    }
}
