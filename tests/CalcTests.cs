/*
 * Drives the hydraulic map editor through TestHost by clicking named menu items, toolbar buttons
 * and form controls, then checks solver results, selections, colour schemes and written files.
 * Answer intercepts modal dialogs through TestHost.WithDialogs, answers each with OK and records
 * its message. Select, Part and Press set selections and reach private form controls by
 * reflection. Most tests open the sample network and run Calc first, because the EN_ result fields
 * are filled only by a calculation. Tests that need a network with no file open use
 * TestHost(false).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Hydro.Core;
using Hydro.Core.Model;
using Hydro.MapUI.WindowsForm;
using Hydro.MapView;
using Xunit;
using static Hydro.MapUI.Tests.EpanetTests;

namespace Hydro.MapUI.Tests
{
    public class CalcTests
    {
        // Answers each dialog with OK (input typed into an InputBox); returns the texts seen.
        static List<string> Answer(Action action, string input = null)
        {
            var texts = new List<string>();
            TestHost.WithDialogs(action, f =>
            {
                if (f is Hydro.CommonBase.InputBox box && input != null) box.textBox.Text = input;
                // Uses the private msgbox_text field when the form has one; otherwise the null
                // from ?. falls through to the form's own Text.
                texts.Add(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as string ?? f.Text);
                return DialogResult.OK;
            });
            return texts;
        }

        /// <summary>
        /// Looks a node up by ID through the host and types it as NodeViewModel, so node-only
        /// members such as Demand and EN_PRESSURE can be read.
        /// </summary>
        static NodeViewModel N(TestHost host, string id) { return host.Node<NodeViewModel>(id); }
        static void Calc(TestHost host) { host.Click("toolStripButton_刷新"); } // 计算

        static void Select(TestHost host, params IBaseViewModel[] objs)
        {
            // Clears both the per-object flag and the map's selectedObjs list so the two stay in
            // step; Selected() reads only the flag.
            host.Net.MapObjects.ForEach(o => o.Selected = false);
            host.Map.selectedObjs.Clear();
            foreach (var o in objs) { o.Selected = true; host.Map.selectedObjs.Add(o); }
        }

        /// <summary>
        /// Ordinal sort makes the comparison independent of selection order, e.g. "P10" sorts
        /// before "P3", as in the expected strings below.
        /// </summary>
        static string Ids(IEnumerable<IBaseViewModel> objs) => string.Join(",", objs.Select(o => o.ID).OrderBy(x => x, StringComparer.Ordinal));
        static string Selected(TestHost host) => Ids(host.Net.MapObjects.Where(o => o.Selected));

        /// <summary>
        /// Reads a private form field by name, so a renamed control breaks the cast or the lookup
        /// here.
        /// </summary>
        static T Part<T>(Form f, string name) { return (T)TestHost.Field(f, name).GetValue(f); }
        static Color Pick(Form f, int i) { return Part<ColorPickerWinForm>(f, "colorPickEdit" + i).Color; }
        static void Press(Form f, string name)
        {
            var c = Part<object>(f, name);
            // Controls are either plain Buttons or menu/toolbar items; anything else fails the
            // ToolStripItem cast.
            if (c is Button b) b.PerformClick(); else ((ToolStripItem)c).PerformClick();
        }
        static Form_Colour OpenColourForm(TestHost host)
        {
            host.Click("颜色分级管理ToolStripMenuItem");
            // Single also asserts that exactly one colour form is open.
            return Application.OpenForms.OfType<Form_Colour>().Single();
        }

        [Fact]
        public void CalcSolvesTheSampleAndAsksForAFileWhenNoneIsOpen()
        {
            using (var host = new TestHost())
            {
                Calc(host);
                // The reservoir's head sets the reference level that the other heads are compared
                // against.
                Assert.Equal(30, N(host, "R0").EN_HEAD, 3);
                // Pressure is head minus elevation, and J2 sits at 3 m.
                Assert.Equal(N(host, "J2").EN_HEAD - 3, N(host, "J2").EN_PRESSURE, 3);
                Assert.Equal(0.1, host.Link("P4").EN_FLOW, 4);
                // Velocity is flow in m³/s over the bore area: 0.1e-3 / (π·0.01²) ≈ 0.318 m/s for
                // a 20 mm pipe.
                AssertRel(0.1e-3 / (Math.PI * 0.01 * 0.01), host.Link("P4").EN_VELOCITY);
                var p0 = host.Link("P0").EN_FLOW;
                // The reservoir reports its supply as negative demand, equal to the inflow through
                // P0.
                Assert.Equal(-p0, N(host, "R0").EN_DEMAND, 3);
                // Mass balance: P0 carries 0.7 of demand plus whatever flows through P11.
                Assert.Equal(p0, 0.7 + host.Link("P11").EN_FLOW, 3);

                // the calculation writes the current network, not the file as it was loaded
                N(host, "M0").Demand = 0.5f;
                // The new demand is picked up from memory, so P4 now carries 0.5.
                Calc(host);
                Assert.Equal(0.5, host.Link("P4").EN_FLOW, 4);

                // browse mode: a repeater's expansion is solved but not written into the template's file
                var sub = new MapViewNetWork();
                sub.AddPipe(sub.AddJunction(new PointF(0, 0), 0), sub.AddJunction(new PointF(1, 0), 0));
                TemplateList.AddTemp(new Template { ID = "calc-sub", network = sub });
                // The repeater between J0 and J1 expands to the two-junction subnetwork registered
                // just above.
                host.Net.AddRepeater(N(host, "J0"), N(host, "J1")).TemplateID = "calc-sub";
                host.Net.BuildToInp(host.InpPath);
                host.Map._IsEditMode = false;
                host.Map.SetData(new Template { filePath = host.InpPath });
                // The template is removed from the global list after loading, so the calculation
                // relies on what the loaded map already holds.
                TemplateList.Templates.Remove("calc-sub");
                Calc(host);
                // The last node belongs to the expansion; a non-NaN pressure shows it was part of
                // the solve.
                Assert.False(float.IsNaN(host.Net.Nodes.Last().EN_PRESSURE));
                var file = new MapViewNetWork();
                file.BuildFromInp(host.InpPath);
                // Rereading the file from disk checks that the expansion was not written back into
                // it.
                Assert.Equal(new[] { 14, 14 }, new[] { file.Nodes.Count, file.Links.Count });
            }
            using (var host = new TestHost(false))
                Assert.Equal(new[] { "请先打开文件" }, Answer(() => Calc(host)));
        }

        [Fact]
        public void ResultsColourTheMapShowFlowAndTurnReversedLinks()
        {
            using (var empty = new TestHost(false))
            {
                // before a network is open, a colour only sets what is coloured by
                empty.Map.NodeColour = new Colour(ColourType.pressure);
                // These assignments must not throw even though there are no results or template to
                // build ranges from.
                empty.Map.LinkColour = new Colour(ColourType.flow);
            }
            using (var host = new TestHost())
            {
                // Closing P10 cuts M6 off, which the flow display below must leave out.
                host.Link("P10").Status = ObjectEnum.StatusType.CLOSED;
                Calc(host);
                ((ToolStripComboBox)host.Get("cb_Node_Colour")).SelectedIndex = 1;
                ((ToolStripComboBox)host.Get("cb_Link_Colour")).SelectedIndex = 2;
                // Picking a combo index creates and marks a chosen scheme; Single fails if none or
                // several are chosen.
                var pressure = host.Template.Colours.Single(c => c.Type == ColourType.pressure && c.isChoosed);
                var velocity = host.Template.Colours.Single(c => c.Type == ColourType.velocity && c.isChoosed);
                Assert.Equal(0, pressure.Items[0].DRange.Min, 3);
                // Five classes run from 0 up to the highest pressure, which is at J0.
                Assert.Equal(N(host, "J0").EN_PRESSURE, pressure.Items[4].DRange.Max, 3); // 5 classes
                Assert.Equal(host.Link("P11").EN_VELOCITY, velocity.Items[4].DRange.Max, 3);

                host.Click("显示水流ToolStripMenuItem");
                // The flow display selects every object carrying flow: all but the closed P10 and
                // the meter behind it.
                Assert.Equal(Ids(host.Net.MapObjects.Where(o => o.ID != "P10" && o.ID != "M6")), Selected(host));

                host.Click("显示流向ToolStripMenuItem");
                Assert.True(host.Template.mapOption._ShowFlowDirection);
                // Draws into an offscreen bitmap only to exercise the flow-direction drawing path.
                using (var g = Graphics.FromImage(new Bitmap(400, 300)))
                    host.Call("Draw", g, host.Template); // arrows, lowest-pressure marker
                host.Click("隐藏流向ToolStripMenuItem");
                Assert.False(host.Template.mapOption._ShowFlowDirection);

                // a full roof tank (head 42) feeds the reservoir: P11 … P0 run backwards
                host.Node<TankViewModel>("T0").Level = 30;
                Calc(host);
                float q = host.Link("P11").EN_FLOW;
                Assert.True(q < 0);
                host.Click("方向修复ToolStripMenuItem");
                // After the direction fix the tank becomes P11's start node.
                Assert.Same(N(host, "T0"), host.Link("P11").StartNode);
                // The stored flow is negated, so exact equality holds.
                Assert.Equal(-q, host.Link("P11").EN_FLOW);
                Calc(host);
                // Once every reversed link is turned, a fresh solve gives no negative flow.
                Assert.True(host.Net.Links.All(l => l.EN_FLOW >= 0));
            }
        }

        [Fact]
        public void TracingSearchesSelectWhatTheyReach()
        {
            using (var host = new TestHost())
            {
                Calc(host);
                Select(host, N(host, "J3"));
                host.Click("下游连通性ToolStripMenuItem");
                // Downstream tracing from J3 includes J3 itself and the tank fed through P11.
                Assert.Equal("J3,J4,M2,M3,M4,M5,M6,P10,P11,P3,P6,P7,P8,P9,T0", Selected(host)); // J3 was selected
                // P3 drawn against its flow (J4 to J3) leads down to J4 just the same, not up to P2
                var p3 = host.Link("P3");
                (p3.StartNode, p3.EndNode) = (p3.EndNode, p3.StartNode);
                Calc(host);
                // The swapped P3 now reports negative flow, yet the trace below gives the same
                // set, so it follows the flow sign rather than the drawing.
                Assert.True(p3.EN_FLOW < 0);
                Select(host, N(host, "J3"));
                host.Click("下游连通性ToolStripMenuItem");
                Assert.Equal("J3,J4,M2,M3,M4,M5,M6,P10,P11,P3,P6,P7,P8,P9,T0", Selected(host));

                string all = Ids(host.Net.MapObjects);
                host.Net.AddPipe(host.Net.AddJunction(new PointF(50, 50), 0), host.Net.AddJunction(new PointF(60, 50), 0));
                // BuildRelation refreshes the link–node relations, so the new pair is known to the
                // tracer but stays disconnected.
                host.Net.BuildRelation();
                Select(host, host.Link("P4"));
                host.Click("连通性检查ToolStripMenuItem1");
                // The connectivity search from P4 reaches the original network only.
                Assert.Equal(all, Selected(host)); // not the new pair

                // without the tank only the inlet valve feeds the riser
                host.Net.Remove(new List<IBaseViewModel> { N(host, "T0") });
                Select(host, host.Link("P0"));
                host.Click("关阀分析不考虑水源ToolStripMenuItem");
                // Without the tank this search stops at the reservoir, its pipe, junction and
                // valve.
                Assert.Equal("J0,P0,R0,V0", Selected(host));
                Select(host, host.Link("P0"));
                host.Click("关阀分析ToolStripMenuItem");
                // The other search reaches everything the full list held except the tank and P11.
                Assert.Equal(all.Replace(",P11", "").Replace(",T0", ""), Selected(host));
            }
        }

        [Fact]
        public void MinorLossButtonsFeedTheNextCalc()
        {
            using (var host = new TestHost())
            {
                host.Link("V0").MinorLoss = 2;
                host.Link("P10").MinorLoss = 1.5f;
                host.Link("P10").Status = ObjectEnum.StatusType.CLOSED;
                host.Click("计算局部损失ToolStripMenuItem");
                // hf is the friction loss along the J2–M0 path, as the last assertion shows; v is
                // P4's velocity, as in the first test.
                double hf = HwLoss(0.1, 5, 20, 120), v = 0.1e-3 / (Math.PI * 0.01 * 0.01);
                // The coefficient K is chosen so that K·v²/2g equals 0.3·hf, i.e. local loss is
                // 30% of friction.
                AssertRel(0.3 * hf * 2 * 9.81 / (v * v), host.Link("P4").MinorLoss);
                Assert.Equal(2, host.Link("V0").MinorLoss);     // not a pipe
                Assert.Equal(1.5f, host.Link("P10").MinorLoss); // no flow
                Calc(host);
                // With that coefficient the total loss is 1.3·hf.
                AssertRel(1.3 * hf, N(host, "J2").EN_HEAD - N(host, "M0").EN_HEAD);

                host.Click("toolStripButton_ClearMinor");
                Assert.True(host.Net.Links.All(l => l.MinorLoss == 0));
                Calc(host);
                // After clearing, only friction remains.
                AssertRel(hf, N(host, "J2").EN_HEAD - N(host, "M0").EN_HEAD);
            }
        }

        [Fact]
        public void WaterDistributionScalesMeterDemandsByPressure()
        {
            using (var host = new TestHost())
            {
                host.Click("btn_水量初分配");
                // After distribution each meter's Demand matches the demand the solver used.
                Assert.All(host.Net.Nodes.OfType<MeterViewModel>(), m => Assert.Equal(m.Demand, m.EN_DEMAND));
                // 0.72·√(12.3/30) < 0.48: upper floors get the lowest flow
                Assert.True(new[] { "M4", "M5", "M6" }.All(id => N(host, id).Demand == 0.48f));
                var m0 = N(host, "M0");
                // Other meters scale as 0.72·√(p/30), within 0.5% relative tolerance.
                AssertRel(0.72 * Math.Sqrt(m0.EN_PRESSURE / 30), m0.Demand, 0.005);
                // with no reservoir there is no standard pressure: the user is told so
                host.Net.Remove(new List<IBaseViewModel> { N(host, "R0") });
                Assert.Equal(new[] { "请先添加水库" }, Answer(() => host.Click("btn_水量初分配")));
            }
        }

        [Fact]
        public void TopologyCheckListsProblemsOrPasses()
        {
            using (var host = new TestHost())
            {
                // On a clean network the check shows a single pass message and no result form.
                Assert.Equal(new[] { "拓扑检查通过" }, Answer(() => host.Click("btn_拓扑检查")));

                // A junction with no links triggers both the isolated and the no-source
                // categories.
                var lone = host.Net.AddJunction(new PointF(40, 40), 0);
                host.Click("btn_拓扑检查");
                var form = Application.OpenForms.OfType<ResultForm>().Single(f => f.Text == "拓扑检查结果");
                try
                {
                    var items = form.listBox1.Items.Cast<string>().ToList();
                    Assert.Equal(new[] { "孤立节点", "无水源节点" }, items);
                    // Choosing a row in the result list selects that category's objects on the
                    // map.
                    form.listBox1.SelectedIndex = items.IndexOf("孤立节点");
                    Assert.True(lone.Selected);
                    Assert.Equal(new IBaseViewModel[] { lone }, host.Map.selectedObjs);
                }
                finally { form.Close(); }
            }
        }

        [Fact]
        public void ElevationGuessFillsZerosAndExportWritesSql()
        {
            using (var host = new TestHost())
            {
                // J0 and J1 sit at 0 next to J2 (3 m)
                Assert.Equal(new[] { "更新成功，更新节点数量：2个" }, Answer(() => host.Click("标高推测ToolStripMenuItem")));
                // The zero elevations take the neighbouring value of 3 m.
                Assert.True(N(host, "J0").Elev == 3 && N(host, "J1").Elev == 3);
                // A second run finds nothing left at 0.
                Assert.Equal(new[] { "没有需要更新的节点" }, Answer(() => host.Click("标高推测ToolStripMenuItem")));

                string path = Path.Combine(host.Folder, "elev.txt");
                // The file dialog is answered with the given path; seen holds the captions of the
                // dialogs shown.
                var seen = TestHost.WithDialogs(() => host.Click("标高导出ToolStripMenuItem"), TestHost.FileDialog(path));
                Assert.Contains("提示", seen);
                var sql = File.ReadAllText(path);
                // Each row is written as an ('ID',elevation) tuple, comma separated, with the last
                // ending in a semicolon.
                Assert.Contains("('J0',3),", sql);
                Assert.Contains("('J4',9);", sql);
                // Meters are left out of the export.
                Assert.DoesNotContain("M0", sql);
            }
        }

        [Fact]
        public void ColourFormCreatesSchemesAndGeneratesRanges()
        {
            using (var host = new TestHost())
            {
                Calc(host);
                var f = OpenColourForm(host);
                // The new scheme takes the typed name and the type currently shown, pressure.
                Answer(() => Press(f, "simpleButton9"), "高压");
                var scheme = (Colour)Part<ComboBox>(f, "comboBox1").SelectedItem;
                Assert.True(scheme.Name == "高压" && scheme.Type == ColourType.pressure && host.Template.Colours.Contains(scheme));
                // A repeated name shows the prompt and then a duplicate warning, and adds no
                // scheme.
                Assert.Equal(new[] { "输入名称", "名称重复[高压]" }, Answer(() => Press(f, "simpleButton9"), "高压"));
                Assert.Single(host.Template.Colours, c => c.Name == "高压");

                // Reading network data fills the range boxes from the current results, 0 up to
                // J0's pressure.
                Press(f, "btn_readNetData");
                var num = Part<TextBox>(f, "tb_ColourNum");
                var error = Part<Label>(f, "ErrorLabel");
                Assert.Equal("0", Part<TextBox>(f, "tb_minFloorIndex").Text);
                Assert.Equal(N(host, "J0").EN_PRESSURE, double.Parse(Part<TextBox>(f, "tb_maxFloorIndex").Text), 3);
                // The two picker colours are the ends of the generated gradient; c1 should land on
                // the top class.
                Color c0 = Pick(f, 2), c1 = Pick(f, 3);
                num.Text = "4";
                Press(f, "simpleButton5");
                Assert.False(error.Visible);
                Assert.Equal(N(host, "J0").EN_PRESSURE, scheme.Items[3].DRange.Max, 3); // 4 classes
                Assert.Equal(c1.ToArgb(), scheme.Items[3].value.ToArgb());

                num.Text = "x";
                Press(f, "simpleButton5");
                // A non-numeric class count shows the error label and leaves the earlier four
                // items untouched.
                Assert.True(error.Visible && error.Text == "级数必须是数字");
                Assert.Equal(4, scheme.Items.Count);

                Press(f, "btn_颜色对调");
                // Swapping exchanges the two end colours.
                Assert.True(Pick(f, 2) == c1 && Pick(f, 3) == c0);
                Press(f, "btn_Close");
                Assert.Empty(Application.OpenForms.OfType<Form_Colour>());
            }
        }

        [Fact]
        public void ColourFormEditsItemsAndAppliesTheScheme()
        {
            // configPath is a static global, so it is saved here and restored in finally for other
            // tests.
            string config = GlobalPath.configPath;
            using (var host = new TestHost())
            {
                // A chosen flow scheme must survive the button presses made while pressure has no
                // scheme.
                var flow = new Colour(ColourType.flow, new List<ColourItem> { new ColourItem() }) { isChoosed = true };
                host.Template.Colours.Add(flow);
                var f = OpenColourForm(host);
                try
                {
                    // pressure, shown first, has no scheme: another type's scheme keeps its items,
                    // and the item, use and apply buttons leave everything as it is
                    foreach (var button in new[] { "simpleButton2", "simpleButton6", "btn_useColour", "btn_apply", "btn_defaultSettings" })
                        Press(f, button);
                    Assert.True(flow.Items.Count == 1 && flow.isChoosed && f.Visible);

                    Answer(() => Press(f, "simpleButton9"));
                    var scheme = (Colour)Part<ComboBox>(f, "comboBox1").SelectedItem;
                    // With no name typed, the scheme gets its type plus a counter.
                    Assert.Equal("pressure_1", scheme.Name);
                    var list = Part<ListBox>(f, "FloorsListBox");
                    Press(f, "simpleButton2");
                    Assert.Single(scheme.Items);
                    Press(f, "复制CToolStripMenuItem");
                    Press(f, "粘贴PToolStripMenuItem");
                    Assert.Equal(2, list.Items.Count);
                    // undo goes back to just before the paste, keeping the scheme and its added item
                    Press(f, "撤消UToolStripMenuItem");
                    Assert.Equal(1, list.Items.Count);
                    Press(f, "重复RToolStripMenuItem");
                    scheme = (Colour)Part<ComboBox>(f, "comboBox1").SelectedItem;
                    Assert.Equal(2, scheme.Items.Count);

                    list.SelectedIndex = 0;
                    Press(f, "simpleButton3");
                    Assert.Single(scheme.Items);
                    list.SelectedIndex = 0;
                    Press(f, "simpleButton4");
                    // Edits to the picker reach the item only through SaveButton.
                    Part<ColorPickerWinForm>(f, "colorPickEdit1").Color = Color.Green;
                    Press(f, "SaveButton");
                    Assert.Equal(Color.Green, scheme.Items[0].value);
                    Press(f, "simpleButton6");
                    Assert.True(scheme.Items.Count == 0 && list.Items.Count == 0);
                    Press(f, "撤消UToolStripMenuItem");
                    scheme = (Colour)Part<ComboBox>(f, "comboBox1").SelectedItem;
                    Assert.Equal(new[] { Color.Green }, scheme.Items.Select(i => i.value));
                    // After undo the form still works on the template's own Colours list, not a
                    // copy.
                    Assert.Same(host.Template.Colours, TestHost.Field(f, "Colours").GetValue(f));
                    Press(f, "重复RToolStripMenuItem");
                    scheme = (Colour)Part<ComboBox>(f, "comboBox1").SelectedItem;
                    Assert.True(scheme.Items.Count == 0 && list.Items.Count == 0);

                    Press(f, "simpleButton2");
                    // the item list follows the scheme picked or left after a delete
                    Answer(() => Press(f, "simpleButton9"));
                    // The item list follows the chosen scheme, here the empty one just created.
                    Part<ComboBox>(f, "comboBox1").SelectedIndex = 1;
                    Assert.Equal(0, list.Items.Count);
                    Answer(() => Press(f, "simpleButton10"));
                    Assert.Equal(1, list.Items.Count);
                    Press(f, "btn_useColour");
                    Assert.Equal(new[] { scheme }, host.Template.Colours.Where(c => c.isChoosed));
                    // Pointing configPath at the test folder keeps templates.json out of the real
                    // config.
                    GlobalPath.configPath = host.Folder + Path.DirectorySeparatorChar;
                    Press(f, "btn_apply");
                    // Applying a pressure scheme selects the matching node colour index, the same
                    // as pressure's index above.
                    Assert.Equal(1, ((ToolStripComboBox)host.Get("cb_Node_Colour")).SelectedIndex);
                    Assert.True(File.Exists(GlobalPath.configPath + "templates.json"));
                    // Apply also closes the form.
                    Assert.Empty(Application.OpenForms.OfType<Form_Colour>());
                }
                finally
                {
                    GlobalPath.configPath = config;
                    f.Close();
                }
            }
        }

        [Fact]
        public void DistributionKeepsDemandsWithinTheFixtureSums()
        {
            using (var host = new TestHost())
            {
                host.Link("P10").Status = ObjectEnum.StatusType.CLOSED; // M6 cut off
                // two fixtures: rated 0.2·2 + 0.1 = 0.5, lowest 0.1·2 + 0.05 = 0.25
                N(host, "M0").Elev = -40; // ≈ 70 m, above the standard pressure
                var fixtures = new WaterEquivalentCollection { new WaterEquivalent { MinRatedFlow = 0.1f, RatedFlow = 0.2f, Count = 2 },
                    new WaterEquivalent { MinRatedFlow = 0.05f, RatedFlow = 0.1f, Count = 1 } };
                var settings = new List<WaterEquivalentSettings> { new WaterEquivalentSettings {
                    Meters = new List<string> { "M0", "M2", "M6" },
                    waterEquivalents = new WaterEquivalentTemplate { WaterEquivalentCollection = fixtures } } };
                // The last argument, 40, is the standard pressure used in the √(p/40) scaling
                // below.
                host.Net.WaterDistribution(host.InpPath, null, settings, 3, 40);
                Assert.Equal(0.5f, N(host, "M0").Demand, 4);  // capped at the rated sum
                Assert.Equal(0.25f, N(host, "M6").Demand, 4); // no pressure: the lowest sum
                AssertRel(0.5 * Math.Sqrt(N(host, "M2").EN_PRESSURE / 40), N(host, "M2").Demand, 0.005);
            }
        }

        [Fact]
        public void CheckValidateReportsEachCategory()
        {
            string inp = Path.Combine(Path.GetTempPath(), "validate-" + Guid.NewGuid().ToString("N") + ".inp");
            // J5 and P4 are declared twice, P2 starts and ends at J1, and J2 has no pipe.
            File.WriteAllText(inp, "[JUNCTIONS]\nJ1 0\nJ2 0\nJ3 0\nJ4 0\nJ5 0\nJ5 0\n[RESERVOIRS]\nR1 10\n" +
                "[PIPES]\nP1 R1 J1 1 100 100\nP2 J1 J1 1 100 100\nP4 J3 J4 1 100 100\nP4 R1 J5 1 100 100\n[END]\n");
            var net = new MapViewNetWork();
            try { net.BuildFromInp(inp); } finally { File.Delete(inp); }
            net.Links.Add(new PipeViewModel { ID = "P3", Node1 = "J1", Node2 = "X" }); // the reader refuses such a pipe
            net.BuildRelation();
            // Maps each reported category to its object IDs, sorted, so duplicates appear twice.
            var ids = net.CheckValidate().ToDictionary(p => p.Key, p => string.Join(",", p.Value.Select(o => o.ID).OrderBy(x => x)));
            Assert.Equal("J2,J5", ids["孤立节点"]);          // the second J5 has no link
            Assert.Equal("P3", ids["端点缺失的管线"]);
            Assert.Equal("P2", ids["首尾相同的管线"]);
            Assert.Equal("J5,J5,P4,P4", ids["重复ID"]);
            // J3 and J4 link only to each other, so neither reaches the reservoir.
            Assert.Equal("J2,J3,J4,J5", ids["无水源节点"]);
            // Exactly five categories are reported for this input.
            Assert.Equal(5, ids.Count);
        }

        [Fact]
        public void MinMaxIgnoresNaNAndColourRangesCoverIt()
        {
            var net = new MapViewNetWork();
            net.Nodes.Add(new JunctionViewModel { EN_PRESSURE = 5 });
            net.Nodes.Add(new JunctionViewModel()); // NaN
            net.Nodes.Add(new JunctionViewModel { EN_PRESSURE = -2 });
            net.Links.Add(new PipeViewModel { EN_FLOW = -3 });
            // NaN pressures are skipped; the rest give min −2 and max 5.
            Assert.Equal(new double[] { -2, 5 }, net.getMinMax(ColourType.pressure));
            Assert.Equal(new double[] { -3, -3 }, net.getMinMax(ColourType.flow));
            // When every value is NaN the range falls back to 0 to 0.
            Assert.Equal(new double[] { 0, 0 }, net.getMinMax(ColourType.velocity)); // only NaN

            // Range −2 to 10 in 4 classes gives width 3: bounds −2, 1, 4, 7, 10.
            var items = Colour.GetColourItems(-2, 10, 4, Color.Black, Color.White);
            Assert.Equal(new[] { -2.0, 1, 4, 7 }, items.Select(i => i.DRange.Min));
            Assert.Equal(new[] { 1.0, 4, 7, 10 }, items.Select(i => i.DRange.Max));
            // Red steps evenly from black to white: 255 / 3 = 85 per class.
            Assert.Equal(new[] { 0, 85, 170, 255 }, items.Select(i => (int)i.value.R));
            Assert.Equal(Color.White.ToArgb(), items[3].value.ToArgb());
            var first = items[0].DRange;
            // Both bounds are inclusive, while NaN falls outside every range.
            Assert.True(first.IsInside(-2) && first.IsInside(1));
            Assert.False(first.IsInside(-2.001) || first.IsInside(1.001) || first.IsInside(double.NaN));
        }
    }
}
