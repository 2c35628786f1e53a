/*
 * Plain data for fixture equivalents. Each fixture carries a minimum and a rated flow and a count,
 * a template names a list of fixtures, and a settings entry applies one template to a list of
 * meter IDs. The water distribution step multiplies each fixture's flows by its count and sums
 * them.
 */
using System.Collections.Generic;

namespace Hydro.Core.Model
{
    /// <summary>卫生器具当量：额定流量、最低流量 (L/s) 与数量</summary>
    public class WaterEquivalent
    {
        public int ID { get; set; }
        public float MinRatedFlow { get; set; }
        public float RatedFlow { get; set; }
        public int Count { get; set; }
    }
    public class WaterEquivalentCollection : List<WaterEquivalent> { }
    public class WaterEquivalentTemplate
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public WaterEquivalentCollection WaterEquivalentCollection { get; set; }
    }
    /// <summary>一组水表共用的器具当量设置</summary>
    public class WaterEquivalentSettings
    {
        public WaterEquivalentTemplate waterEquivalents { get; set; }
        public List<string> Meters { get; set; }
    }
}
