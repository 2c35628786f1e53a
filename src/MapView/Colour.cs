/*
 * Colour scales for calculation results. A Colour holds a result type, a list of value ranges each
 * with a colour, and the settings used to rebuild that list. GetColourItems splits a range into
 * equal bands and blends each colour channel between two end colours. isNode classes a type by its
 * position in the enum.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Hydro.MapView
{
    /// <summary>
    /// 着色的结果类型。LINK 为两个下拉框共用的默认项，其后 NodeTypeCount 个为节点类型，其余为管线类型。
    /// </summary>
    public enum ColourType { LINK, pressure, head, demand, flow, velocity }

    /// <summary>颜色分级方案</summary>
    public class Colour
    {
        public const int NodeTypeCount = 3;
        public Colour(ColourType type, List<ColourItem> items = null, string name = null)
        {
            Type = type;
            Items = items ?? new List<ColourItem>();
            Name = name;
        }
        public ColourType Type { get; set; }
        public List<ColourItem> Items { get; set; }
        public string Name { get; set; }
        public bool isChoosed { get; set; }
        /// <summary>
        /// With NodeTypeCount 3, pressure, head and demand (values 1 to 3) are node types; LINK
        /// (0), flow and velocity are not.
        /// </summary>
        public bool isNode { get { return Type != ColourType.LINK && (int)Type <= NodeTypeCount; } }
        public Color color0 { get; set; } = Color.Red;
        public Color color1 { get; set; } = Color.Blue;
        public float maxNum { get; set; }
        public float minNum { get; set; }
        public int ColourCount { get; set; } = 5;

        /// <summary>
        /// 把 min..max 等分为 count 段，颜色从 c0 线性过渡到 c1。
        /// </summary>
        public static List<ColourItem> GetColourItems(float min, float max, int count, Color c0, Color c1)
        {
            var items = new List<ColourItem>();
            // With count 0 the loop does not run and the returned list is empty.
            float step = (max - min) / count;
            for (int i = 0; i < count; i++)
            {
                // t runs from 0 to 1 across the bands, so the first band gets c0 and the last gets
                // c1. For example, min 0, max 10 and count 5 give ranges 0-2, 2-4, 4-6, 6-8 and
                // 8-10 with t = 0, 0.25, 0.5, 0.75 and 1.
                float t = count == 1 ? 0 : (float)i / (count - 1);
                items.Add(new ColourItem
                {
                    DRange = new DoubleRange(min + step * i, i == count - 1 ? max : min + step * (i + 1)),
                    value = Color.FromArgb(
                        (int)(c0.A + (c1.A - c0.A) * t),
                        (int)(c0.R + (c1.R - c0.R) * t),
                        (int)(c0.G + (c1.G - c0.G) * t),
                        (int)(c0.B + (c1.B - c0.B) * t)),
                });
            }
            return items;
        }
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>一个数值范围及其颜色</summary>
    public class ColourItem
    {
        public ColourItem() { }
        public ColourItem(ColourItem other)
        {
            DRange = new DoubleRange(other.DRange.Min, other.DRange.Max);
            value = other.value;
        }
        public DoubleRange DRange { get; set; } = new DoubleRange(0, 0);
        public Color value { get; set; } = Color.Gray;
        public override string ToString()
        {
            return $"{DRange.Min:0.000} ~ {DRange.Max:0.000}";
        }
    }

    public class DoubleRange
    {
        public DoubleRange(double min, double max)
        {
            Min = min;
            Max = max;
        }
        public double Min { get; set; }
        public double Max { get; set; }
        /// <summary>
        /// Both ends are inclusive, so a value on a shared boundary falls inside both adjacent
        /// bands.
        /// </summary>
        public bool IsInside(double v)
        {
            return Min <= v && v <= Max;
        }
    }
}
