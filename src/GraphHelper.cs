/*
 * Static helpers for the map view. One pair picks a legend colour for a node or link from its
 * simulated values. The rest do plane geometry: a grid key for a point, evenly spaced points along
 * a segment, rotation about a centre, and the vertices of a unit circle.
 */
using Hydro.Core.Model;
using Hydro.MapView;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hydro.MapUI
{
    class GraphHelper
    {
        #region Graph处理方法


        
        /// <summary>
        /// Gray is returned when no range contains the value. The first matching item wins, so
        /// overlapping ranges resolve by list order. Types other than pressure, head and demand
        /// test the value 0.
        /// </summary>
        public static System.Drawing.Color getNodeColor(Colour colour, NodeViewModel node) {
            double value = 0;
            System.Drawing.Color re = System.Drawing.Color.Gray;
            switch (colour.Type)
            {
                case ColourType.pressure:
                    value = node.EN_PRESSURE;
                    break;
                case ColourType.head:
                    value = node.EN_HEAD;
                    break;
                case ColourType.demand:
                    value = node.EN_DEMAND;
                    break;
                default: break;
            }
            for (int i = 0 ; i < colour.Items.Count; i++) {
                if (colour.Items[i].DRange.IsInside(value)) {
                    re = colour.Items[i].value;  
                    break;
                }
            }
            return re;
        }

        /// <summary>
        /// Same rules as getNodeColor, for flow and velocity.
        /// </summary>
        public static System.Drawing.Color getLinkColor(Colour colour, LinkViewModel link)
        {
            double value = 0;
            System.Drawing.Color re = System.Drawing.Color.Gray;
            switch (colour.Type)
            {
                case ColourType.flow:
                    value = link.EN_FLOW;
                    break;
                case ColourType.velocity:
                    value = link.EN_VELOCITY;
                    break;
                default: break;
            }
            for (int i = 0; i < colour.Items.Count; i++)
            {
                if (colour.Items[i].DRange.IsInside(value))
                {
                    re = colour.Items[i].value;
                    break;
                }
            }
            return re;
        }



        /// <summary>
        /// X is truncated and Y rounded before the key is built as column + row * MaxY/delta. With
        /// (45,61) and the defaults, 2 + 3*2000/20 gives 302. Keys stay distinct only while the
        /// column count is below MaxY/delta, which is 100 by default.
        /// </summary>
        public static long GetUlongByPoint(System.Drawing.PointF ps, float delta = 20, int MaxY = 2000) {
            return (long)((int)(ps.X / delta)+(int)Math.Round(ps.Y / delta) * MaxY/delta);
        }

        /// <summary>
        /// Returns n points that split the segment into n+1 equal parts, with both ends left out.
        /// For (0,0) to (10,0) with n=4, the step is 2 and the points fall at x=2, 4, 6 and 8. A
        /// zero-length segment gives a zero direction, so every point equals p1, and n=0 gives an
        /// empty list.
        /// </summary>
        public static List<System.Drawing.PointF> Get等分Nodes(System.Drawing.PointF p1,System.Drawing.PointF p2,int n)
        {
            float nodesLength = (float)Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));
            if (nodesLength == 0) nodesLength = 0.00001F;
            System.Drawing.PointF nodesNormal = new System.Drawing.PointF((p2.X-p1.X)/nodesLength, (p2.Y - p1.Y) / nodesLength);

            float fenge = nodesLength / (n + 1);
            var re = new List<System.Drawing.PointF>(); 
            for (int i = 1; i < n + 1; i++)
            {
                var p = new System.Drawing.PointF(p1.X+i * fenge * nodesNormal.X, p1.Y + i * fenge * nodesNormal.Y);
                if (p.X == float.NaN || p.Y == float.NaN) p = p1;
                re.Add(p);
            }
                return re;
        }
        public static System.Drawing.PointF getRotatePoint(float px,float py,System.Drawing.PointF center,System.Drawing.PointF x,System.Drawing.PointF y)
        {
            var p = new System.Drawing.PointF(px, py);
            return getRotatePoint(p, center, x, y);
        }
        private static System.Drawing.PointF [] getRotatePoints(System.Drawing.PointF [] ps, System.Drawing.PointF center, System.Drawing.PointF x, System.Drawing.PointF y)
        {
            return ps.ToList().Select(p => getRotatePoint(p, center, x, y)).ToArray();
        }
        /// <summary>
        /// Rotates p about center by the angle of the direction from x to y. It finds p's polar
        /// radius and angle around the centre, adds that direction angle, and converts back. With
        /// x=(0,0), y=(0,1) and center (0,0), p=(1,0) ends up at about (0,1).
        /// </summary>
        private static System.Drawing.PointF getRotatePoint(System.Drawing.PointF p, System.Drawing.PointF center, System.Drawing.PointF x, System.Drawing.PointF y)
        {
             
            float tanjiao = (float)Math.Atan2(y.Y - x.Y, y.X - x.X);

            float w = (float)Math.Sqrt(Math.Pow(p.X - center.X, 2) + Math.Pow(p.Y - center.Y, 2));
            float jiaodu = (float)( Math.Atan2(p.Y - center.Y, p.X - center.X) + tanjiao);
            float px = center.X + w * (float)Math.Cos(jiaodu);
            float py = center.Y + w * (float)Math.Sin(jiaodu);
            return new System.Drawing.PointF(px,py); 
        }
        /// <summary>
        /// Returns num+1 points around the unit circle, starting at angle 0 and stepping by 2π/num.
        /// The last point is a copy of the first, so the outline closes exactly despite rounding.
        /// For num=4 the points are about (1,0), (0,1), (-1,0), (0,-1) and (1,0) again.
        /// </summary>
        public static System.Drawing.PointF[] getCurclePoints( int num) {
            System.Drawing.PointF[] result = new System.Drawing.PointF[num + 1];

            float jiaodu = 0;
            for (int i = 0; i < result.Length; i++)
            { 
                float x = (float)Math.Cos(jiaodu);
                float y = (float)Math.Sin(jiaodu);
                result[i]=new System.Drawing.PointF(x,y); 
                jiaodu += (float)(Math.PI*2/num);
            }
            result[num] = result[0];
            return result;
        }
        #endregion

    }
}
