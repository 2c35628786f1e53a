/*
 * Shared core definitions: an open/closed status enum for links, the config folder beside the
 * executable, and the ID prefix letter for each node kind.
 */
using System;
using System.IO;
using Hydro.MapView;

namespace Hydro.Core
{
    public static class ObjectEnum
    {
        public enum StatusType { OPEN, CLOSED }
    }

    public static class GlobalPath
    {
        /// <summary>程序旁的配置文件夹，以分隔符结尾</summary>
        public static string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config") + Path.DirectorySeparatorChar;
    }

    public static class Default
    {
        /// <summary>各类节点ID的前缀</summary>
        public static string GetPreString(NodeViewModel node)
        {
            if (node is MeterViewModel) return "M";
            if (node is ReservoirViewModel) return "R";
            if (node is TankViewModel) return "T";
            if (node is NozzleViewModel) return "N";
            // Every node type not matched above falls back to J.
            return "J";
        }
    }
}
