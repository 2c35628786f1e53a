/*
 * Small shared helpers: a Dictionary subclass, a message box that reports OK or Yes as true, a
 * JSON deep copy, clearing a file's read-only flag, and a file copy wrapper. None of them keep any
 * state between calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Hydro.CommonBase
{
    public class dict<TKey, TValue> : Dictionary<TKey, TValue> { }

    /// <summary>消息框，点“确定”或“是”时返回 true</summary>
    public static class message
    {
        public static bool show(string caption, string text, MessageBoxButtons buttons)
        {
            var result = MessageBox.Show(text, caption, buttons);
            return result == DialogResult.OK || result == DialogResult.Yes;
        }
    }

    public static class Copy
    {
        /// <summary>通过 JSON 序列化得到独立的副本</summary>
        public static T DeepCopy<T>(T obj)
        {
            // TypeNameHandling.Auto writes type names where the runtime type differs from the
            // declared one, so derived objects held in base-typed members come back as their own
            // type. The same settings must be used for reading.
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj, settings), settings);
        }
    }

    public static class Global
    {
        /// <summary>去掉文件的只读属性（文件不存在时不做任何事）</summary>
        public static void ClearFileReadOnly(string path)
        {
            if (File.Exists(path))
                File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
        }
    }

    public static class FileCopy
    {
        public static void Copy(string src, string dst, bool overwrite)
        {
            File.Copy(src, dst, overwrite);
        }
    }
}
