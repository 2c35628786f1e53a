/*
 * Reads and writes the network as an EPANET INP text file. BuildFromInp walks the file line by
 * line, tracks the current section, builds view models from each data line and reads extra fields
 * from `key=value` pairs after the ";". It then calls BuildRelation to turn end-node IDs into node
 * objects. BuildToInp writes the sections listed in OwnSections from Nodes and Links, leaving out
 * objects made by repeater expansion unless asked. It then appends every other section copied from
 * a source file by OtherSections, so settings it does not model survive a save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Hydro.CommonBase;
using Hydro.Core;

namespace Hydro.MapView
{
    /// <summary>
    /// EPANET INP 读写。EPANET 各节无法保存的内容（水表、重复器及其次数与模板、水库的三维标高）
    /// 写在对象所在行末的 ";" 注释里，标签写在 [TAGS] 中（每个标签一行），EPANET 仍能读取。
    /// </summary>
    public partial class MapViewNetWork
    {
        /// <summary>
        /// Sections that BuildToInp writes itself. OtherSections drops them from the source file so
        /// they are not written twice. "END" is in the list so the source's [END] is dropped and
        /// exactly one [END] closes the output. "OPTIONS" is not in the list, so it is kept from
        /// the source.
        /// </summary>
        static readonly string[] OwnSections = { "JUNCTIONS", "RESERVOIRS", "TANKS", "PIPES", "PUMPS", "VALVES", "STATUS", "COORDINATES", "TAGS", "END" };
        /// <summary>
        /// Invariant culture means "1.5" parses the same on any system locale. Text that is not a
        /// number throws FormatException.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        /// <summary>
        /// The "R" round-trip format makes a written value parse back to the identical float
        /// through F.
        /// </summary>
        static string S(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

        /// <summary>
        /// Sections are handled in file order. [STATUS], [COORDINATES] and [TAGS] look up objects
        /// already read, so an entry whose ID was not defined earlier in the file is silently
        /// skipped. A line with too few fields throws IndexOutOfRangeException and a bad number
        /// throws FormatException. Either leaves the network holding whatever was read before that
        /// line.
        /// </summary>
        public void BuildFromInp(string file)
        {
            Clear();
            string section = null;
            foreach (var raw in File.ReadAllLines(file))
            {
                // Only the first ';' splits data from the trailing comment. For example, "J1 10
                // 0.5 ;Type=Meter" gives the data "J1 10 0.5" and the meta entry Type → Meter.
                int c = raw.IndexOf(';');
                string data = (c < 0 ? raw : raw.Substring(0, c)).Trim();
                var meta = new Dictionary<string, string>();
                // Only comment tokens containing '=' become meta entries. The key is the text
                // before the first '=' and the value is the rest. A repeated key keeps its last
                // value.
                if (c >= 0)
                    foreach (var kv in raw.Substring(c + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Where(t => t.Contains('=')))
                        meta[kv.Substring(0, kv.IndexOf('='))] = kv.Substring(kv.IndexOf('=') + 1);
                // Headers are bracket-trimmed and upper-cased, so "[pipes]" matches "PIPES". A
                // section with no case below is ignored, as are lines before the first header,
                // while section is still null.
                if (data.StartsWith("["))
                {
                    section = data.Trim('[', ']').ToUpperInvariant();
                    continue;
                }
                var t = data.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Blank lines and lines that are only a comment have no data tokens and are
                // skipped.
                if (t.Length == 0) continue;
                meta.TryGetValue("Type", out string type);
                switch (section)
                {
                    case "JUNCTIONS":
                        // The Type value is matched case-sensitively. Anything other than "Meter"
                        // or "Nozzle", including a missing Type, gives a plain junction.
                        NodeViewModel j = type == "Meter" ? new MeterViewModel() : type == "Nozzle" ? new NozzleViewModel() : new JunctionViewModel();
                        j.ID = t[0];
                        j.Elev = F(t[1]);
                        // Demand is optional. Without it the node keeps its default demand.
                        if (t.Length > 2) j.Demand = F(t[2]);
                        Nodes.Add(j);
                        break;
                    case "RESERVOIRS":
                        var r = new ReservoirViewModel { ID = t[0], Head = F(t[1]) };
                        // EPANET stores only the total head. The separate 3D elevation comes from
                        // ";Elev=". Without it, elevation is set to the head.
                        r.Elev = meta.TryGetValue("Elev", out string elev) ? F(elev) : r.Head;
                        Nodes.Add(r);
                        break;
                    case "TANKS":
                        // Six fields are required: ID, elevation, initial, minimum and maximum
                        // level, and diameter. Later fields, such as the "0" BuildToInp writes,
                        // are ignored.
                        Nodes.Add(new TankViewModel { ID = t[0], Elev = F(t[1]), Level = F(t[2]), MinLevel = F(t[3]), MaxLevel = F(t[4]), Diameter = F(t[5]) });
                        break;
                    case "PIPES":
                        // A repeater line must carry RepeatTimes, or meta["RepeatTimes"] throws
                        // KeyNotFoundException. TemplateID is optional and stays null when absent.
                        LinkViewModel p = type == "Repeater"
                            ? new RepeaterViewModel { RepeatTimes = int.Parse(meta["RepeatTimes"]), TemplateID = meta.TryGetValue("TemplateID", out string tid) ? tid : null }
                            : new PipeViewModel();
                        // Only the end-node IDs are stored here. BuildRelation resolves them to
                        // node objects after the whole file is read.
                        p.ID = t[0]; p.Node1 = t[1]; p.Node2 = t[2];
                        p.Length = F(t[3]); p.Diameter = F(t[4]); p.Roughness = F(t[5]);
                        if (t.Length > 6) p.MinorLoss = F(t[6]);
                        // The eighth field is the status. Only "CLOSED" closes the pipe; "CV" or
                        // any other word leaves it open.
                        if (t.Length > 7) p.Status = ParseStatus(t[7]);
                        Links.Add(p);
                        break;
                    case "PUMPS":
                        // Pump parameters after the two node IDs are kept as raw text and written
                        // back unchanged.
                        Links.Add(new PumpViewModel { ID = t[0], Node1 = t[1], Node2 = t[2], Parameters = string.Join(" ", t.Skip(3)) });
                        break;
                    case "VALVES":
                        var v = new ValveViewModel { ID = t[0], Node1 = t[1], Node2 = t[2], Diameter = F(t[3]), ValveType = t[4], Setting = F(t[5]) };
                        if (t.Length > 6) v.MinorLoss = F(t[6]);
                        Links.Add(v);
                        break;
                    case "STATUS":
                        // This applies to any link type already read, so it can override a pipe's
                        // status column. An unknown ID is ignored. A numeric setting becomes OPEN
                        // through ParseStatus.
                        var sl = Links.Find(l => l.ID == t[0]);
                        if (sl != null) sl.Status = ParseStatus(t[1]);
                        break;
                    case "COORDINATES":
                        var cn = Nodes.Find(n => n.ID == t[0]);
                        if (cn != null) { cn.X = F(t[1]); cn.Y = F(t[2]); }
                        break;
                    case "TAGS":
                        // A first field equal to "NODE" (any case) searches nodes; any other value
                        // searches links. Only the third field is stored as the tag.
                        IBaseViewModel o = t[0].ToUpperInvariant() == "NODE" ? Nodes.Find(n => n.ID == t[1]) : Links.Find(l => l.ID == t[1]);
                        if (o != null && t.Length > 2) o.Tags.Add(t[2]);
                        break;
                }
            }
            // After relations are built, the first link with an end ID that matched no node causes
            // an InvalidDataException naming that link and the missing ID.
            BuildRelation();
            var open = Links.Find(l => l.StartNode == null || l.EndNode == null);
            if (open != null) throw new InvalidDataException($"管线 {open.ID} 的节点 {(open.StartNode == null ? open.Node1 : open.Node2)} 未定义");
        }
        static ObjectEnum.StatusType ParseStatus(string s)
        {
            // Case-insensitive: "Closed", "CLOSED" and "closed" all close the link. Every other
            // text maps to OPEN.
            return s.ToUpperInvariant() == "CLOSED" ? ObjectEnum.StatusType.CLOSED : ObjectEnum.StatusType.OPEN;
        }

        /// <summary>
        /// 写出 INP。coordinates 给出时替换 [COORDINATES] 节；本类不处理的节（[OPTIONS]、[PATTERNS] 等）
        /// 从 srcPath（未给出时为目标文件本身）原样保留。prompt 为 true 且文件已存在时先询问是否覆盖。
        /// 重复器展开出的对象不写入（否则再读入时成为普通对象，重复器又展开一次）；withExpanded 为 true 时
        /// （计算用的临时文件）写入，已展开的重复器关闭，由展开出的管线过水。
        /// </summary>
        public void BuildToInp(string path, string coordinates = null, string srcPath = null, bool prompt = false, bool withExpanded = false)
        {
            // When the user declines to overwrite, nothing is written.
            if (prompt && File.Exists(path) && !message.show("提醒", "文件已存在，是否覆盖？", MessageBoxButtons.OKCancel)) return;
            // With withExpanded set the skip set is empty, so expansion copies and their join
            // pipes are written as ordinary objects.
            var skip = new HashSet<IBaseViewModel>(withExpanded ? new List<IBaseViewModel>() : expandedObjects);
            var nodes = Nodes.ViewNodes.Where(n => !skip.Contains(n)).ToList();
            var links = Links.ViewLinks.Where(l => !skip.Contains(l)).ToList();
            var sb = new StringBuilder();
            sb.AppendLine("[JUNCTIONS]");
            // Every node that is neither a reservoir nor a tank goes here. Meters and nozzles get
            // a Type comment so BuildFromInp recreates their class. Any other node class reads
            // back as a junction.
            foreach (var n in nodes.Where(n => !(n is ReservoirViewModel) && !(n is TankViewModel)))
                sb.AppendLine($"{n.ID}\t{S(n.Elev)}\t{S(n.Demand)}" + (n is MeterViewModel ? "\t;Type=Meter" : n is NozzleViewModel ? "\t;Type=Nozzle" : ""));
            sb.AppendLine().AppendLine("[RESERVOIRS]");
            foreach (var r in nodes.OfType<ReservoirViewModel>())
                sb.AppendLine($"{r.ID}\t{S(r.Head)}\t;Elev={S(r.Elev)}");
            sb.AppendLine().AppendLine("[TANKS]");
            foreach (var t in nodes.OfType<TankViewModel>())
                sb.AppendLine($"{t.ID}\t{S(t.Elev)}\t{S(t.Level)}\t{S(t.MinLevel)}\t{S(t.MaxLevel)}\t{S(t.Diameter)}\t0");
            sb.AppendLine().AppendLine("[PIPES]");
            foreach (var p in links.Where(l => l is PipeViewModel || l is RepeaterViewModel))
            {
                // The && binds tighter than the ||. So the column is "Closed" when the link is
                // closed, or when this is a calculation file and the repeater is Expanded. For
                // example, an expanded open repeater is "Open" in a normal save and "Closed" in a
                // withExpanded file, leaving the flow to its copies.
                sb.Append($"{p.ID}\t{p.Node1}\t{p.Node2}\t{S(p.Length)}\t{S(p.Diameter)}\t{S(p.Roughness)}\t{S(p.MinorLoss)}\t{(p.Status == ObjectEnum.StatusType.CLOSED || withExpanded && p is RepeaterViewModel shown && shown.Status == RepeaterViewModel.RepeatStatus.Expanded ? "Closed" : "Open")}");
                // TemplateID is written only when set, matching the optional read in BuildFromInp.
                sb.AppendLine(p is RepeaterViewModel rp ? $"\t;Type=Repeater RepeatTimes={rp.RepeatTimes}" + (rp.TemplateID == null ? "" : " TemplateID=" + rp.TemplateID) : "");
            }
            sb.AppendLine().AppendLine("[PUMPS]");
            foreach (var p in links.OfType<PumpViewModel>())
                sb.AppendLine($"{p.ID}\t{p.Node1}\t{p.Node2}\t{p.Parameters}");
            sb.AppendLine().AppendLine("[VALVES]");
            foreach (var v in links.OfType<ValveViewModel>())
                sb.AppendLine($"{v.ID}\t{v.Node1}\t{v.Node2}\t{S(v.Diameter)}\t{v.ValveType}\t{S(v.Setting)}\t{S(v.MinorLoss)}");
            sb.AppendLine().AppendLine("[STATUS]");
            // Pipe status already sits in the [PIPES] column, so only closed valves and pumps need
            // [STATUS] lines. BuildFromInp reads them back through its STATUS case.
            foreach (var l in links.Where(l => (l is ValveViewModel || l is PumpViewModel) && l.Status == ObjectEnum.StatusType.CLOSED))
                sb.AppendLine($"{l.ID}\tClosed");
            sb.AppendLine().AppendLine("[TAGS]");
            // Nodes come first, then links, with one line per tag. Objects whose Tags is null are
            // skipped.
            foreach (var o in nodes.Cast<IBaseViewModel>().Concat(links).Where(o => o.Tags != null))
                foreach (var tag in o.Tags)
                    sb.AppendLine($"{(o.isNode() ? "NODE" : "LINK")}\t{o.ID}\t{tag}");
            sb.AppendLine();
            // The caller's coordinates text is appended as given, so it must include its own
            // [COORDINATES] header.
            if (coordinates != null) sb.AppendLine(coordinates);
            else
            {
                sb.AppendLine("[COORDINATES]");
                foreach (var n in nodes)
                    sb.AppendLine($"{n.ID}\t{S(n.X)}\t{S(n.Y)}");
            }
            sb.AppendLine();
            // The source is read before WriteAllText below replaces the target. This lets path
            // serve as both source and destination.
            string other = OtherSections(srcPath ?? path);
            // OtherSections rewrites headers in upper case, so a source "[Options]" is still
            // found. Without one, LPS units and H-W head loss are added, the only settings the
            // Epanet Project reader accepts.
            if (!other.Contains("[OPTIONS]")) sb.AppendLine("[OPTIONS]").AppendLine("Units\tLPS").AppendLine("Headloss\tH-W").AppendLine();
            sb.Append(other).AppendLine("[END]");
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>源文件中本类不处理的各节的原文</summary>
        static string OtherSections(string file)
        {
            var sb = new StringBuilder();
            // A missing or null source gives no extra sections. A new file then holds only the
            // written sections plus the default [OPTIONS].
            if (file == null || !File.Exists(file)) return "";
            // keep starts false, so lines before the first header are dropped.
            bool keep = false;
            foreach (var line in File.ReadAllLines(file))
            {
                var s = line.Trim();
                if (s.StartsWith("["))
                {
                    // The name is the text between '[' and the first ']', upper-cased; for
                    // example, "[Patterns] ;x" gives "PATTERNS". Math.Max keeps the Substring
                    // length from going negative when there is no ']'.
                    var name = s.Substring(1, Math.Max(0, s.IndexOf(']') - 1)).ToUpperInvariant();
                    keep = !OwnSections.Contains(name);
                    // A kept section's header is rewritten as "[NAME]", dropping any trailing
                    // comment.
                    if (keep) s = "[" + name + "]";
                    else continue;
                }
                // Lines of kept sections are copied trimmed, including blank lines and comments.
                if (keep) sb.AppendLine(s);
            }
            return sb.ToString();
        }
    }
}
