/*
 * Drives the map editor the way a user would and checks the outcome. It sends mouse events to the
 * map panel at pixels computed from world coordinates, calls the key handlers, and clicks menu and
 * toolbar items through the TestHost. Small helpers turn the selection, node positions, link ends
 * and whole networks into compact strings, so most checks compare a single string. Each test
 * creates a fresh TestHost in a using block and stores it in the field h, which every helper
 * reads, so the helpers only work inside that block. The host's starting network has 14 nodes and
 * 13 links, including R0 at (0,0), J0 at (10,0), M6 at (15,5,9) and T0 at (20,-4,12).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Hydro.Core;
using Hydro.MapView;
using Newtonsoft.Json;
using Xunit;

namespace Hydro.MapUI.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Host of the running test; each test assigns it in its using statement, and it is
        /// disposed when that test ends.
        /// </summary>
        TestHost h;

        // map panel pixel of a world point in the plan view (rotation 0, tilt 90)
        PointF At(float x, float y) { var m = (Control)h.Get("map"); return new PointF((x - h.Map.MapCenter.X) * h.Map.zoom + m.Width / 2, (h.Map.MapCenter.Y - y) * h.Map.zoom + m.Height / 2); }
        /// <summary>
        /// Builds a left-button event at the pixel rounded to the nearest integer and invokes the
        /// private handler named "mapMouse" plus Down, Up or Move.
        /// </summary>
        void Mouse(string what, PointF p) { h.Call("mapMouse" + what, new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(p.X), (int)Math.Round(p.Y), 0)); }
        /// <summary>
        /// Resetting _lastMouseUp makes this press count as a single click rather than the second
        /// half of a double click. The new-pipe steps further down skip this reset on purpose to
        /// produce a double click.
        /// </summary>
        void Click(float x, float y) { h.Set("_lastMouseUp", DateTime.MinValue); Mouse("Down", At(x, y)); Mouse("Up", At(x, y)); }
        /// <summary>
        /// There is only one Move, made at the end point. Starting on empty ground it draws a
        /// selection box; starting on a selected node it moves the selection.
        /// </summary>
        void Drag(float x0, float y0, float x1, float y1) { h.Set("_lastMouseUp", DateTime.MinValue); Mouse("Down", At(x0, y0)); Mouse("Move", At(x1, y1)); Mouse("Up", At(x1, y1)); }
        /// <summary>
        /// Sets _mouseHoverCheckFlag and then moves there; the tests read the result through
        /// Hovered and through where a paste lands.
        /// </summary>
        void Hover(float x, float y) { h.Set("_mouseHoverCheckFlag", true); Mouse("Move", At(x, y)); }
        void Key(Keys k) { h.Call("MapViewer_KeyDown", h.Map, new KeyEventArgs(k)); }
        /// <summary>
        /// Sends the preview with Control held, then the key press with the matching control
        /// character, such as 26 for Ctrl+Z and 25 for Ctrl+Y.
        /// </summary>
        void CtrlKey(Keys k, char c) { h.Call("MapViewer_PreKeyPress", h.Map, new PreviewKeyDownEventArgs(Keys.Control | k)); h.Call("MapViewer_KeyPress", h.Map, new KeyPressEventArgs(c)); }
        /// <summary>
        /// Sorted IDs joined by spaces, so selection order does not matter; an empty selection
        /// gives "".
        /// </summary>
        string Sel() { return string.Join(" ", h.Map.selectedObjs.Select(o => o.ID).OrderBy(s => s)); }
        NodeViewModel N(string id) { return h.Node<NodeViewModel>(id); }
        /// <summary>
        /// Gives "X Y Elev" for each ID, rounded to one decimal and joined by ";". Adding 0 turns a
        /// -0 into 0, so a coordinate that rotates onto zero still prints "0".
        /// </summary>
        string P(params string[] ids) { return string.Join(";", ids.Select(N).Select(n => string.Join(" ", new[] { n.X, n.Y, n.Elev }.Select(v => Math.Round(v, 1) + 0)))); }
        void Undo() { h.Click("buttonUndo"); }
        /// <summary>
        /// Gives the link's type without the ViewModel suffix and its two end IDs, for example
        /// "Pipe R0 T0".
        /// </summary>
        string L(string id) { var l = h.Link(id); return $"{l.GetType().Name.Replace("ViewModel", "")} {l.Node1} {l.Node2}"; }
        /// <summary>
        /// Gives the node's type without the suffix, for example "Junction".
        /// </summary>
        string Kind(string id) { return N(id).GetType().Name.Replace("ViewModel", ""); }
        // what an INP file holds of a network (no length for pumps and valves, no diameter for pumps)
        static string Sig(MapViewNetWork n, bool xy = true)
        {
            // One line per node: type, ID, optional X and Y, elevation, demand, tags, plus tank
            // levels and diameter or reservoir head. With xy false the coordinates are left out,
            // so a rotated-view save can still be compared.
            var nodes = n.Nodes.ViewNodes.Select(x => $"{x.GetType().Name} {x.ID} {(xy ? x.X + " " + x.Y : "")} {x.Elev} {x.Demand} {string.Join(",", x.Tags)}"
                + (x is TankViewModel t ? $" {t.Level} {t.MinLevel} {t.MaxLevel} {t.Diameter}" : x is ReservoirViewModel r ? $" {r.Head}" : ""));
            // Pumps add nothing after their tags. Valves add diameter, minor loss, valve type and
            // setting. Other links add diameter, minor loss, length and roughness, and repeaters
            // also add repeat count and template ID.
            var links = n.Links.ViewLinks.Select(l => $"{l.GetType().Name} {l.ID} {l.Node1} {l.Node2} {l.Status} {string.Join(",", l.Tags)} "
                + (l is PumpViewModel ? "" : l is ValveViewModel v ? $"{l.Diameter} {l.MinorLoss} {v.ValveType} {v.Setting}" : $"{l.Diameter} {l.MinorLoss} {l.Length} {l.Roughness}")
                + (l is RepeaterViewModel rp ? $" {rp.RepeatTimes} {rp.TemplateID}" : ""));
            // Sorting the lines makes two networks equal whenever they hold the same lines, in
            // whatever order they list them.
            return string.Join("\n", nodes.Concat(links).OrderBy(s => s));
        }
        static MapViewNetWork Read(string path) { var n = new MapViewNetWork(); n.BuildFromInp(path); return n; }
        /// <summary>
        /// Two-node network: a junction J0 at the origin with elevation 0, piped to a meter at
        /// (3,0). Node1 marks J0 as the anchor, which the insert tests expect to land on the
        /// clicked point.
        /// </summary>
        static Template SmallTemplate(string id)
        {
            var net = new MapViewNetWork();
            net.AddPipe(net.AddJunction(new PointF(0, 0), 0), net.AddMeter(new PointF(3, 0)));
            net.BuildRelation();
            return new Template(id, "户型", "", MapViewEnum.TemplateType.总图) { network = net, Node1 = "J0" };
        }

        /// <summary>
        /// Covers click, box and Shift-polygon selection, hover, Ctrl+A, Escape, and the
        /// select-all, invert and normal-tool commands.
        /// </summary>
        [Fact]
        public void SelectionByClickBoxHoverKeysAndMenus()
        {
            using (h = new TestHost())
            {
                Click(0, 0);
                Assert.Equal("R0", Sel());
                Click(5, -8);
                Assert.True(Sel() == "" && !N("R0").Selected);
                // The box from (-2,2) to (12,-2) holds R0 at (0,0), J0 at (10,0) and the pipe P0
                // between them.
                Drag(-2, 2, 12, -2);
                Assert.Equal("J0 P0 R0", Sel());
                // a Shift-click polygon over the same three adds none of them twice
                TestHost.Hold(Keys.Shift, true);
                try { foreach (var (x, y) in new[] { (-3f, 3f), (13f, 3f), (5f, -6f) }) Click(x, y); }
                finally { TestHost.Hold(Keys.Shift, false); }
                // After the Shift clicks, a plain click on the last vertex leaves exactly the same
                // three objects selected.
                Click(5, -6);
                Assert.Equal("J0 P0 R0", Sel());
                Hover(20, -4);
                Assert.True(N("T0").Hovered);
                Hover(5, -8);
                Assert.False(N("T0").Hovered);
                Key(Keys.Control | Keys.A);
                // 27 is all 14 nodes plus all 13 links.
                Assert.Equal(27, h.Map.selectedObjs.Count);
                Key(Keys.Escape);
                Assert.Equal("", Sel());
                N("R0").Visible = false;
                h.Click("全选ToolStripMenuItem");
                // With R0 hidden, select-all picks 26 objects, so hidden objects are skipped.
                Assert.Equal(26, h.Map.selectedObjs.Count);
                Key(Keys.Escape);
                Click(20, -4);
                h.Click("反选ToolStripMenuItem");
                // T0 was selected, so inverting within the 26 visible objects leaves 25.
                Assert.Equal(25, h.Map.selectedObjs.Count);
                h.Click("toolStripButton_普通");
                Assert.Equal("", Sel());
                Assert.DoesNotContain(h.Net.MapObjects, o => o.Selected);
            }
        }

        /// <summary>
        /// The host already uses J0–J4, M0–M6, R0, T0, P0–P11 and V0, so new objects get J5, M7,
        /// R1, T1, P12, P13 and V1.
        /// </summary>
        [Fact]
        public void ToolsCreateObjectsWithNextFreeIdsJoined()
        {
            using (h = new TestHost())
            {
                // Clicks the tool button, then clicks each (x, y) pair in order; link tools take
                // the start node first and the end node second.
                void Tool(string button, params float[] xy) { h.Click(button); for (int i = 0; i < xy.Length; i += 2) Click(xy[i], xy[i + 1]); }
                Tool("toolStripButton_新建节点", 0, 6);
                Tool("toolStripButton_添加水表", 4, 6);
                Tool("toolStripButton_添加水库", 0, -6);
                Tool("toolStripButton_添加水池", 4, -6);
                Assert.Equal("Junction Meter Reservoir Tank", string.Join(" ", new[] { "J5", "M7", "R1", "T1" }.Select(Kind)));
                Assert.Equal("4 6 0;4 -6 0", P("M7", "T1"));

                Tool("toolStripButton_新建管线", 0, 0, 20, -4);
                Tool("toolStripButton_新建立管", 0, 6, 4, 6);
                Tool("toolStripButton_添加阀门", 0, -6, 4, -6);
                Tool("toolStripButton_添加水泵", 0, 6, 0, -6);
                Tool("toolStripButton_重复器", 4, 6, 4, -6);
                Assert.Equal("Pipe R0 T0;Pipe J5 M7;Valve R1 T1;Pump J5 R1;Repeater M7 T1", string.Join(";", new[] { "P12", "P13", "V1", "PU0", "RP0" }.Select(L)));
                // The new repeater must also appear in its end node's link list, not only in the
                // network.
                Assert.Contains(h.Link("RP0"), N("T1").Links);

                // on empty ground a click does nothing, a double click ends the pipe at a new junction
                // (ortho mode, on at start: the end keeps to the larger axis of the move from J0)
                Tool("toolStripButton_新建管线", 10, 0, 8, -3);
                // 18 is 14 plus the four nodes made above; the single click on empty ground at
                // (8,-3) adds nothing.
                Assert.Equal(18, h.Net.Nodes.Count);
                // The reset click plus a bare down/up at the same point forms a double click. The
                // move from J0 (10,0) is (-2,-3), Y is the larger axis, so the new J6 keeps X = 10
                // and lands at (10,-3).
                Click(8, -3);
                Mouse("Down", At(8, -3));
                Mouse("Up", At(8, -3));
                Assert.Equal("10 -3 0", P("J6"));
                Assert.Equal("Pipe J0 J6", L("P14"));

                // a link is no end node: clicking P0 (midpoint 5,0) creates and records nothing
                var undo = (Stack<Action[]>)typeof(Hydro.MapView.Common.MapObjectExtensions).GetField("undoStack", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                var (links, commands) = (h.Net.Links.Count, undo.Count);
                // Starts at J5 (0,6) and ends on P0's midpoint; both the link count and the undo
                // count must stay the same.
                Tool("toolStripButton_新建管线", 0, 6, 5, 0);
                Assert.Equal((links, commands), (h.Net.Links.Count, undo.Count));
            }
        }

        [Fact]
        public void DeleteTakesLinksOfNodesAndConvertReplacesInPlace()
        {
            using (h = new TestHost())
            {
                // Deletes M6 with the Delete key, then T0 and R0 through two different menu items.
                Click(15, 5);
                Key(Keys.Delete);
                Click(20, -4);
                h.Click("删除ToolStripMenuItem");
                Click(0, 0);
                h.Click("删除ToolStripMenuItem1");
                // 14 − 3 nodes and 13 − 3 links: each deleted node takes its links with it.
                Assert.Equal("11 10", h.Net.Nodes.Count + " " + h.Net.Links.Count);
                Assert.True(N("M6") == null && N("R0") == null && h.Link("P10") == null);
                Assert.Equal("P3 P8 P9", string.Join(" ", N("J4").Links.Select(l => l.ID).OrderBy(s => s)));
                // freed numbers are taken again first
                Assert.Equal("T0 P0", h.Net.AddTank(PointF.Empty).ID + " " + h.Net.AddPipe(N("J4"), N("J3")).ID);

                // 转换为 replaces J0 in place, links follow, ids are the first free ones
                Click(10, 0);
                // J0 at (10,0) is selected and converted four times. R0 and M6 were freed by the
                // deletes and T0 was just reused, so the tank becomes T1. The node count stays at
                // 12, which is 11 plus the tank added above, and V0 keeps the converted node as
                // Node1.
                foreach (var (item, id, kind) in new[] { ("水库", "R0", "Reservoir"), ("水池", "T1", "Tank"), ("用户点", "M6", "Meter"), ("基本节点", "J0", "Junction") })
                {
                    h.Click(item + "ToolStripMenuItem");
                    Assert.Equal($"Valve {id} J1 {kind} 10 0 0 12", $"{L("V0")} {Kind(id)} {P(id)} {h.Net.Nodes.Count}");
                    // The replacement is the only selected object, so the next menu click converts
                    // it again.
                    Assert.Same(N(id), h.Map.selectedObjs.Single());
                }
            }
        }

        [Fact]
        public void SetLengthCloseRiserPointHideAndShow()
        {
            using (h = new TestHost())
            {
                // A click on P0's midpoint selects the pipe, not either of its nodes.
                Click(5, 0);
                Assert.Equal("P0", Sel());
                // R0 has one link, J0 two: the free end R0 moves
                TestHost.WithDialogs(() => h.Click("设置长度ToolStripMenuItem"), f => { foreach (var t in TestHost.All(f).OfType<TextBox>()) t.Text = "15"; return DialogResult.OK; });
                // J0 stays at 10, so R0 moves from 0 to −5 to make the pipe 15 long.
                Assert.Equal("-5 0 0;10 0 0", P("R0", "J0"));
                Assert.Equal(15f, h.Link("P0").Length);
                h.Click("设为关闭ToolStripMenuItem");
                Assert.Equal(ObjectEnum.StatusType.CLOSED, h.Link("P0").Status);

                // Marks M6 as the riser point, which the host's template stores as Node2.
                Click(15, 5);
                h.Click("设为立管点ToolStripMenuItem");
                Assert.Equal("M6", h.Template.Node2);
                // Each of the three show commands must undo a hide of the selected M6.
                foreach (var show in new[] { "显示ToolStripMenuItem", "显示所有隐藏内容ToolStripMenuItem", "显示全部楼层ToolStripMenuItem" })
                {
                    h.Click("设为隐藏ToolStripMenuItem");
                    Assert.False(N("M6").Visible);
                    h.Click(show);
                    Assert.True(N("M6").Visible);
                }
            }
        }

        [Fact]
        public void AlignmentsByMenusAndKeys()
        {
            using (h = new TestHost())
            {
                // Before any step, R0 is (0,0,0), M6 is (15,5,9) and T0 is (20,-4,12).
                string Pos() { return P("R0", "M6", "T0"); }
                var before = Pos();
                // Selects the three by adding them to the list directly, with no clicks.
                h.Map.selectedObjs.AddRange(new[] { "R0", "M6", "T0" }.Select(N));
                // R0 comes first, and the expected results copy its X, its Y, or both, onto the
                // other two while elevations stay the same.
                string sameX = "0 0 0;0 5 9;0 -4 12", sameY = "0 0 0;15 0 9;20 0 12";
                var steps = new (Action act, string expected)[]
                {
                    (() => h.Click("南北对齐ToolStripMenuItem"), sameX), (() => Key(Keys.Control | Keys.D1), sameX),
                    (() => h.Click("东西对齐ToolStripMenuItem1"), sameY), (() => Key(Keys.Control | Keys.Oemtilde), sameY),
                    (() => Key(Keys.Control | Keys.D2), "0 0 0;0 0 9;0 0 12"),
                };
                // Each step is undone and checked against the start, so every step starts from the
                // same positions.
                foreach (var (act, expected) in steps)
                {
                    act();
                    Assert.Equal(expected, Pos());
                    Undo();
                    Assert.Equal(before, Pos());
                }
                // least squares line through the three points, X kept
                Key(Keys.Control | Keys.D3);
                var p = new[] { "R0", "M6", "T0" }.Select(id => N(id).Position3D).ToList();
                // X stays at 0, 15 and 20.
                Assert.Equal(new[] { 0f, 15f, 20f }, p.Select(q => q.X));
                // Cross-multiplying with X offsets of 15 and 20 checks that Y, and on the next
                // line Z, lie on one straight line in X, to three decimals.
                Assert.Equal(0, 15 * (p[2].Y - p[0].Y) - 20 * (p[1].Y - p[0].Y), 3);
                Assert.Equal(0, 15 * (p[2].Z - p[0].Z) - 20 * (p[1].Z - p[0].Z), 3);
            }
        }

        [Fact]
        public void RotateScaleAndDragMoveTheSelection()
        {
            using (h = new TestHost())
            {
                // The property panel's objects J0, R0 and T0 are what the rotate and scale
                // commands act on.
                h.Property.SetObjs(new List<IBaseViewModel> { N("J0"), N("R0"), N("T0") });
                ((ToolStripTextBox)h.Get("toolStripTextBox_水平旋转角度")).Text = "90";
                h.Click("水平旋转ToolStripMenuItem");
                // Matches a counterclockwise quarter turn about J0 at (10,0): R0's offset (−10,0)
                // becomes (0,−10), which gives (10,−10).
                Assert.Equal("10 -10 0;14 10 12", P("R0", "T0"));
                Undo();
                Assert.Equal("20 -4 12", P("T0"));
                h.Click("toolStripMenuItem_放大2倍");
                // Doubling about J0 (10,0,0) scales elevation too: T0's offset (10,−4,12) becomes
                // (20,−8,24), giving (30,−8,24).
                Assert.Equal("30 -8 24", P("T0"));
                h.Click("toolStripMenuItem_缩小2倍");
                Assert.Equal("20 -4 12", P("T0"));
                ((ToolStripTextBox)h.Get("toolStripTextBox_缩放比例")).Text = "3";
                h.Click("缩放ToolStripMenuItem");
                // Factor 3 about J0: T0's offset gives (40,−12,36) and R0's offset (−10,0,0) gives
                // (−20,0,0).
                Assert.Equal("40 -12 36;-20 0 0", P("T0", "R0"));
                Undo();
                // an angle or factor that is no number turns and scales nothing
                ((ToolStripTextBox)h.Get("toolStripTextBox_水平旋转角度")).Text = "";
                h.Click("水平旋转ToolStripMenuItem");
                ((ToolStripTextBox)h.Get("toolStripTextBox_缩放比例")).Text = "x";
                h.Click("缩放ToolStripMenuItem");
                Assert.Equal("20 -4 12;0 0 0", P("T0", "R0"));

                // dragging a selected node moves the whole selection
                Drag(-2, 2, 12, -2);
                Drag(0, 0, 0, 3);
                Assert.Equal("0 3 0;10 3 0;20 0 0", P("R0", "J0", "J1"));
                Undo();
                Assert.Equal("0 0 0;10 0 0", P("R0", "J0"));

                // dropped on another node, the dragged node snaps there and a pipe joins the two
                Key(Keys.Escape);
                Click(15, 5);
                Drag(15, 5, 20, -4);
                Assert.Equal("Pipe M6 T0", L("P12"));
                Assert.True(N("M6").Links.Contains(h.Link("P12")) && N("T0").Links.Contains(h.Link("P12")));
            }
        }

        [Fact]
        public void CopyAndPasteOnAHoveredNodeOrAtTheMouse()
        {
            using (h = new TestHost())
            {
                // Selects R0, J0 and P0, and hovering R0 makes it the copy's base point.
                Drag(-2, 2, 12, -2);
                Hover(0, 0);
                Key(Keys.Control | Keys.C);
                // Ctrl+C leaves the selection as MapViewNetWork JSON on the clipboard.
                var copied = JsonConvert.DeserializeObject<MapViewNetWork>(Clipboard.GetText());
                Assert.Equal("J0 R0 P0 R0", string.Join(" ", copied.MapObjects.Select(o => o.ID)) + " " + copied.StartPoint.ID);

                // over T0 the copy's base point becomes T0: one new node, one new pipe
                Hover(20, -4);
                Key(Keys.Control | Keys.V);
                // 15 = 14 + 1. T0 takes R0's place, J5 keeps J0's offset (10,0,0) from it and
                // lands at (30,−4,12), and P0 becomes a new pipe from T0.
                Assert.Equal(15, h.Net.Nodes.Count);
                Assert.Equal("Pipe T0 J5", L("P12"));
                Assert.Equal("30 -4 12", P("J5"));

                // Over empty ground the copy lands at the mouse: the copied R0 becomes R1 at
                // (0,−8), with a new J6.
                Hover(0, -8);
                h.Click("粘贴ToolStripMenuItem");
                Assert.Equal("0 -8 0", P("R1"));
                Assert.Equal("Pipe R1 J6", L("P13"));
                Undo();
                Assert.Equal(15, h.Net.Nodes.Count);
                Assert.Null(h.Link("P13"));
            }
        }

        [Fact]
        public void InsertNetAndBatchInsertNetPlaceTemplateCopies()
        {
            using (h = new TestHost())
            {
                // The anchor copies carry no elevation of their own and sit at each node's
                // position, as T0's copy at (20,−4,12) shows.
                h.Map.BatchInsertNet(SmallTemplate("batch"));
                // one copy at each of the 11 nodes above ground, not joined to them
                Assert.Equal((14 + 22, 13 + 11), (h.Net.Nodes.Count, h.Net.Links.Count));
                Assert.Contains(h.Net.Nodes, n => n.ID != "T0" && P(n.ID) == "20 -4 12");
                Assert.Contains(h.Net.Nodes, n => n is MeterViewModel && P(n.ID) == "23 -4 12");

                // a click on R0 places the template's J0 there, joined to R0 by a new pipe
                h.Map.InsertNet(SmallTemplate("insert"));
                Hover(0, 0);
                Click(0, 0);
                var join = h.Net.Links.ViewLinks.Last();
                Assert.Same(N("R0"), join.StartNode);
                Assert.Equal(new PointF(0, 0), join.EndNode.Position);
                // Two more nodes and two more links: the template's own pipe and the joining pipe.
                Assert.Equal((14 + 24, 13 + 13), (h.Net.Nodes.Count, h.Net.Links.Count));
                Key(Keys.Escape);
                // After Escape, a further click places no more copies.
                Click(0, 0);
                Assert.Equal(14 + 24, h.Net.Nodes.Count);
            }
        }

        [Fact]
        public void UndoRedoEveryCommandKind()
        {
            using (h = new TestHost())
            {
                h.Click("toolStripButton_新建节点");
                Click(0, 6);
                h.Click("toolStripButton_普通");
                // Ctrl+Z removes the junction just made and Ctrl+Y brings it back.
                CtrlKey(Keys.Z, (char)26);
                Assert.Null(N("J5"));
                CtrlKey(Keys.Y, (char)25);
                Assert.NotNull(N("J5"));

                Click(15, 5);
                Key(Keys.Delete);
                Undo();
                // Undoing a delete also restores the link between P10 and M6.
                Assert.Contains(h.Link("P10"), N("M6").Links);
                h.Click("buttonRedo");
                Assert.True(N("M6") == null && h.Link("P10") == null);

                h.Map.selectedObjs.Add(N("T0"));
                h.Click("设为隐藏ToolStripMenuItem");
                Undo();
                Assert.True(N("T0").Visible);
                h.Click("buttonRedo");
                Assert.False(N("T0").Visible);

                h.Map.RotationF = 30;
                // A view change is recorded too: it sets RotationF to 90, and undo returns it to
                // 30.
                h.Click("俯视图ToolStripMenuItem");
                Undo();
                Assert.Equal(30, h.Map.RotationF);
                h.Click("buttonRedo");
                Assert.Equal(90, h.Map.RotationF);

                // keys work in edit mode only; undoing a view change leaves the mode alone
                h.Click("浏览模式ToolStripMenuItem");
                // In browse mode the key does nothing, while the Undo button still undoes the view
                // change.
                CtrlKey(Keys.Z, (char)26);
                Assert.Equal(90, h.Map.RotationF);
                Undo();
                Assert.Equal(30, h.Map.RotationF);
                Assert.False(h.Map._IsEditMode);
            }
        }

        [Fact]
        public void SavesWriteInpThatReadsBackTheSameNetwork()
        {
            using (h = new TestHost())
            {
                // Changes fields that Sig reads, so the round trip covers status, minor loss,
                // roughness, tags, a pump, repeater fields, fractional coordinates and elevation.
                h.Link("P1").Status = h.Link("V0").Status = ObjectEnum.StatusType.CLOSED;
                (h.Link("P2").MinorLoss, h.Link("P2").Roughness) = (1.5f, 95.5f);
                N("M0").Tags.Add("东侧");
                h.Net.AddPump(N("J0"), N("J2"));
                var r = h.Net.AddRepeater(N("M0"), N("M1"));
                (r.RepeatTimes, r.TemplateID) = (3, "tplS");
                h.Net.AddTank(new PointF(1.25f, 2.5f)).Elev = 7.5f;
                h.Click("toolStripButton_save");
                Assert.Equal(Sig(h.Net), Sig(Read(h.InpPath)));
                Assert.Contains("[TITLE]", File.ReadAllText(h.InpPath));

                var other = Path.Combine(h.Folder, "saveas.inp");
                TestHost.WithDialogs(() => h.Click("另存为ToolStripMenuItem"), TestHost.FileDialog(other));
                Assert.Equal(Sig(h.Net), Sig(Read(other)));

                // the current view's coordinates: rotated 90° about the map centre
                h.Map.Rotation = 90;
                var view = Path.Combine(h.Folder, "view.inp");
                TestHost.WithDialogs(() => h.Click("以当前视角另存ToolStripMenuItem"), TestHost.FileDialog(view));
                var read = Read(view);
                // Everything except coordinates must match.
                Assert.Equal(Sig(h.Net, false), Sig(read, false));
                var c = h.Map.MapCenter;
                // R0 at (0,0) turned about the centre c gives (c.X + c.Y, c.Y − c.X); for c =
                // (10,0) that is (10,−10).
                Assert.Equal(c.X + c.Y, read.Nodes.Find(x => x.ID == "R0").X, 3);
                Assert.Equal(c.Y - c.X, read.Nodes.Find(x => x.ID == "R0").Y, 3);
            }
        }

        [Fact]
        public void BrowseModeBlocksEditsAndSaveAsksToSwitch()
        {
            using (h = new TestHost())
            {
                // Kept to show that the first save click writes nothing.
                var text = File.ReadAllText(h.InpPath);
                h.Click("浏览模式ToolStripMenuItem");
                Assert.False(((ToolStripItem)h.Get("删除ToolStripMenuItem")).Available);
                Assert.False(((ToolStripItem)h.Get("toolStripButton_新建节点")).Enabled);
                Click(15, 5);
                Key(Keys.Delete);
                Assert.NotNull(N("M6"));
                // Changed directly, not through the blocked editor.
                N("R0").Elev = 5;
                // WithDialogs gives the captions of the dialogs shown; Cancel keeps browse mode.
                var seen = TestHost.WithDialogs(() => h.Click("toolStripButton_save"), f => DialogResult.Cancel);
                Assert.Equal(new[] { "提醒" }, seen.Distinct());
                Assert.False(h.Map._IsEditMode);
                // With OK, the click only switches to edit mode and the file is unchanged; the
                // next click writes the new elevation.
                TestHost.WithDialogs(() => h.Click("增量保存ToolStripMenuItem"), f => DialogResult.OK);
                Assert.True(((ToolStripItem)h.Get("删除ToolStripMenuItem")).Available);
                Assert.Equal(text, File.ReadAllText(h.InpPath));
                h.Click("增量保存ToolStripMenuItem");
                Assert.Equal(5, Read(h.InpPath).Nodes.Find(x => x.ID == "R0").Elev);

                // The combo item keeps browse mode, and the menu item switches to edit mode.
                h.Click("toolStripComboBox_浏览模式");
                Assert.False(h.Map._IsEditMode);
                h.Click("编辑模式ToolStripMenuItem");
                Assert.True(h.Map._IsEditMode);
            }
        }

        [Fact]
        public void ImportJsonJoinsTemplateListWhichSavesAndLoadsItsFile()
        {
            // TemplateList keeps a static cache and GlobalPath a static path. Both are saved here
            // and restored in finally, so other tests see them unchanged.
            var cache = typeof(TemplateList).GetField("_templates", BindingFlags.Static | BindingFlags.NonPublic);
            var (oldPath, oldList) = (GlobalPath.configPath, cache.GetValue(null));
            using (h = new TestHost())
                try
                {
                    var json = Path.Combine(h.Folder, "net.json");
                    File.WriteAllText(json, SmallTemplate("x").network.WriteToJson());
                    // The import item is found by its text in the split button's drop-down.
                    var item = ((ToolStripSplitButton)h.Get("toolStripSplitButton2")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "导入json");
                    TestHost.WithDialogs(() => item.PerformClick(), TestHost.FileDialog(json));
                    var t = h.Map._Template;
                    // The imported template gets a new non-empty GUID as ID and is registered in
                    // the list.
                    Assert.True(Guid.TryParse(t.ID, out Guid id) && id != Guid.Empty && TemplateList.GetTemplate(t.ID) == t);
                    Assert.Equal("Pipe J0 M0 Meter 3", L("P0") + " " + Kind("M0") + " " + h.Net.MapObjects.Count);

                    // the list file is read on first use: drop the cached list
                    GlobalPath.configPath = h.Folder + Path.DirectorySeparatorChar;
                    // Writes the list under the test folder, then clears the cache so the lookup
                    // must read that file.
                    TemplateList.SaveToFile();
                    cache.SetValue(null, null);
                    var read = TemplateList.GetTemplate(t.ID);
                    Assert.Equal("新建", read.Name);
                    // The meter type survives the file, as the end node of the only link.
                    Assert.IsType<MeterViewModel>(read.network.Links.ViewLinks.Single().EndNode);
                }
                finally { GlobalPath.configPath = oldPath; cache.SetValue(null, oldList); }
        }

        [Fact]
        public void RepeatersExpandInBrowseAndCollapseInEditMode()
        {
            using (h = new TestHost(false))
            {
                // Registers tplR so the repeater line in the file can find its template.
                TemplateList.AddTemp(SmallTemplate("tplR"));
                var inp = Path.Combine(h.Folder, "rep.inp");
                // A has elevation 0 and B elevation 3, and COORDINATES places B at (30,0).
                File.WriteAllText(inp, "[JUNCTIONS]\nA 0 0\nB 3 0\n[PIPES]\nRP0 A B 30 80 120 0 Open ;Type=Repeater RepeatTimes=2 TemplateID=tplR\n[COORDINATES]\nA 0 0\nB 30 0\n");
                h.Map.SetEditMode(false);
                h.Map.SetData(new Template { filePath = inp });
                var net = h.Net;
                var rp = (RepeaterViewModel)net.Links.Find(l => l.ID == "RP0");
                Assert.Equal(RepeaterViewModel.RepeatStatus.Expanded, rp.Status);
                // two copies at thirds of the line, their base points piped A - copy - copy - B
                Assert.Equal((2 + 4, 1 + 2 + 3), (net.Nodes.Count, net.Links.Count));
                // The anchors sit at thirds of the line in both position and elevation: x = 10 and
                // 20, elevation 1 and 2.
                Assert.Equal("10 0 1;20 0 2", P("J0", "J1"));
                Assert.True(N("J0").Links.Count == 3 && N("J1").Links.Count == 3);

                // saving (after switching to edit mode) leaves the copies out, so they expand once again
                TestHost.WithDialogs(() => h.Click("toolStripButton_save"));
                h.Click("toolStripButton_save");
                Assert.Equal("A B RP0", string.Join(" ", Read(inp).MapObjects.Select(o => o.ID)));
                h.Map.SetEditMode(false);
                h.Map.SetData(new Template { filePath = inp });
                net = h.Net;
                rp = (RepeaterViewModel)net.Links.Find(l => l.ID == "RP0");
                // Reloaded in browse mode, it expands again into the same 6 nodes and 6 links.
                Assert.Equal((6, 6), (net.Nodes.Count, net.Links.Count));

                // Reloading in edit mode collapses the repeater and removes its copies.
                h.Map.SetEditMode(true);
                h.Map.LoadData();
                Assert.Equal(RepeaterViewModel.RepeatStatus.Normal, rp.Status);
                Assert.Equal("A B RP0", string.Join(" ", net.MapObjects.Select(o => o.ID)));
            }
        }

        [Fact]
        public void JsonRoundTripAndAddMergesStartPoint()
        {
            using (h = new TestHost())
            {
                // Set so the round trip must also carry the start point.
                h.Net.StartPoint = N("J0");
                var json = h.Net.WriteToJson();
                var back = JsonConvert.DeserializeObject<MapViewNetWork>(json);
                Assert.Equal(Sig(h.Net), Sig(back));
                Assert.Equal("J0", back.StartPoint.ID);

                var read = new MapViewNetWork();
                // Text that is not JSON leaves the network empty instead of throwing.
                read.ReadFromJson("not json");
                Assert.Empty(read.MapObjects);
                read.ReadFromJson(json);
                Assert.Equal(Sig(h.Net), Sig(read));
                // added onto T0: the copy's J0 (its StartPoint) is merged into T0, all else is new
                Assert.Equal((13 + 13, 14 + 13), (h.Net.Add(read, N("T0")).Count, h.Net.Nodes.Count));
                // After the merge, T0 holds its own link plus J0's two links, P0 and V0.
                Assert.Equal((h.Net.MapObjects.Count, 1 + 2), (h.Net.MapObjects.Select(o => o.ID).Distinct().Count(), N("T0").Links.Count));
            }
        }
    }
}
