/*
 * Static template library keyed by ID and persisted as one JSON file. The first access to
 * Templates loads the file, or starts empty when there is none, and builds each network's
 * relations. AddTemp and the dictionary change only memory until SaveToFile writes the whole
 * dictionary back.
 */
using System.Collections.Generic;
using System.IO;
using Hydro.Core;
using Newtonsoft.Json;

namespace Hydro.MapView
{
    /// <summary>
    /// 模板库：按ID保存模板，存于 GlobalPath.configPath 下的 JSON 文件，首次使用时读取。
    /// </summary>
    public static class TemplateList
    {
        static Dictionary<string, Template> _templates;
        /// <summary>
        /// configPath is concatenated directly, so it must end with a directory separator.
        /// </summary>
        static string FilePath { get { return GlobalPath.configPath + "templates.json"; } }
        /// <summary>
        /// Type names are written and read with the same setting, so node and link subclasses
        /// inside template networks round-trip.
        /// </summary>
        static JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        public static Dictionary<string, Template> Templates
        {
            get
            {
                if (_templates == null)
                {
                    _templates = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, Template>>(File.ReadAllText(FilePath), Settings)
                        : new Dictionary<string, Template>();
                    foreach (var t in _templates.Values) t.network?.BuildRelation();
                }
                return _templates;
            }
        }
        public static void AddTemp(Template t)
        {
            // An existing template with the same ID is replaced.
            Templates[t.ID] = t;
        }
        public static Template GetTemplate(string id)
        {
            // A null ID gives null instead of the ArgumentNullException a Dictionary lookup would
            // throw.
            if (id == null) return null;
            Templates.TryGetValue(id, out Template t);
            return t;
        }
        public static void SaveToFile()
        {
            // CreateDirectory does nothing when the directory already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Templates, Formatting.Indented, Settings));
        }
    }
}
