/*
 * Template records kept in TemplateList, each pointing at a network INP file by a path relative to
 * the working directory. loadInpFile reads that file into network and returns false on any
 * failure. TRegion gives a named floor by its elevation range.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;

namespace Hydro.MapView
{
    /// <summary>
    /// 模板：一个管网文件（或导入的管网）及其视角、显示参数、底图与颜色方案。
    /// </summary>
    public class Template
    {
        /// <summary>
        /// The parameterless constructor lets Json.NET create templates when TemplateList loads
        /// them.
        /// </summary>
        public Template() { }
        public Template(string id, string name, string description, MapViewEnum.TemplateType type)
        {
            ID = id;
            Name = name;
            Description = description;
            Type = type;
        }
        public string ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public MapViewEnum.TemplateType Type { get; set; }
        /// <summary>
        /// network is serialized with the template, so templates.json holds whole networks.
        /// TemplateList rebuilds their relations on load.
        /// </summary>
        public MapViewNetWork network { get; set; }
        public string filePath { get; set; }
        /// <summary>重复器展开的最大嵌套层数</summary>
        public int MaxLevel { get; set; } = 3;
        /// <summary>起点（插入基准点）与立管点的节点ID</summary>
        public string Node1 { get; set; }
        public string Node2 { get; set; }
        /// <summary>保存的楼层视角，SetData 时恢复</summary>
        public MapDimensions view { get; set; }
        public MapDimensions mapOption { get; set; } = new MapDimensions();
        public float BackGroundElev { get; set; }
        public PointF BackGroundPoint1 { get; set; }
        public PointF BackGroundPoint2 { get; set; }
        public PointF3D OffSet { get; set; } = new PointF3D(0, 0, 0);
        public List<Colour> Colours { get; set; } = new List<Colour>();
        public List<TRegion> Regions { get; set; }

        /// <summary>filePath 按当前目录解析后的完整路径，与 MapViewer._filePath 相同</summary>
        [JsonIgnore]
        public string FullPath
        {
            get
            {
                if (string.IsNullOrEmpty(filePath)) return null;
                // Leading backslashes are trimmed because Path.Combine returns a rooted second
                // path unchanged. For example, "\\net\\a.inp" becomes "<working dir>\\net\\a.inp".
                // The result changes if the working directory changes.
                return Path.Combine(Directory.GetCurrentDirectory(), filePath.TrimStart('\\'));
            }
        }
        /// <summary>底图文件，与管网文件放在一起</summary>
        [JsonIgnore]
        public string BackGroundImg_FullPath { get { return FullPath == null ? null : FullPath + ".bg"; } }

        public bool loadInpFile()
        {
            if (FullPath == null || !File.Exists(FullPath)) return false;
            try
            {
                // Reading into a new network and assigning it only on success keeps the previous
                // network after a failed read.
                var net = new MapViewNetWork();
                net.BuildFromInp(FullPath);
                network = net;
                return true;
            }
            catch
            {
                return false;
            }
        }
        public override string ToString()
        {
            // The name is shown in list boxes such as 模板管理, falling back to the ID when Name is
            // null.
            return Name ?? ID;
        }
    }

    /// <summary>
    /// 楼层区域：名称与标高范围
    /// </summary>
    public class TRegion
    {
        public string Name { get; set; }
        public float MinElev { get; set; }
        public float MaxElev { get; set; }
        public override string ToString()
        {
            // For example, "F1 [0, 3]".
            return $"{Name} [{MinElev}, {MaxElev}]";
        }
    }
}
