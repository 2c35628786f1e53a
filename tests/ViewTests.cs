/*
 * Exercises the map viewer's navigation and view state. It covers loading and opening files,
 * panning, wheel and box zoom with their limits, right-drag turn and tilt, view menu items and
 * keys, the status labels, display options and the orientation cube. Events go straight to the
 * viewer's private handlers through TestHost reflection. Redrawn reads and then clears the private
 * _timerDraw flag, so each call reports only the redraw requests made since the previous call.
 * VisibleCubeFaces and CubePixels check the cube overlay against the main map's camera, and Fill
 * answers a dialog that has a single text box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Hydro.MapView;
using Xunit;

namespace Hydro.MapUI.Tests
{
    public class ViewTests
    {
        [Fact]
        public void SetDataLoadsSampleAndCentresIt()
        {
            using (var host = new TestHost())
            {
                // The sample network has 14 nodes. M3 is loaded as a meter with its elevation read
                // from the file.
                Assert.Equal(14, host.Net.Nodes.Count);
                Assert.IsType<MeterViewModel>(host.Node<NodeViewModel>("M3"));
                Assert.Equal(6f, host.Node<NodeViewModel>("M3").Elev);
                // the centre is the mean of the node coordinates
                Assert.Equal(host.Net.Nodes.Average(n => n.X), host.Map.MapCenter.X, 3);
                Assert.Equal(host.Net.Nodes.Average(n => n.Y), host.Map.MapCenter.Y, 3);
                // A fresh load starts in the plan view, with a tilt of 90.
                Assert.Equal(90, host.Map.RotationF);

                // a pipe to an undefined node fails the load, which shows an empty network
                var bad = Path.Combine(host.Folder, "bad.inp");
                // Pipe P3 names J9, which no [JUNCTIONS] line defines.
                File.WriteAllText(bad, "[JUNCTIONS]\nJ2 0\n[PIPES]\nP3 J2 J9 5 20 120\n");
                host.Map.SetData(new Template { filePath = bad });
                // After the failed load, Net refers to the new template's network, and that
                // network is empty.
                Assert.Empty(host.Net.MapObjects);
            }
        }

        [Fact]
        public void OpenButtonAndOldOpenItemLoadTheChosenInpAndCentreIt()
        {
            using (var host = new TestHost())
            {
                // the same building moved 100 m east
                string moved = Path.Combine(host.Folder, "moved.inp");
                string text = File.ReadAllText(host.InpPath);
                int coordinates = text.IndexOf("[COORDINATES]");
                // Keeps the text before [COORDINATES] as it is. Each following line with three
                // tab-separated fields that is not a comment gets 100 added to its X, e.g. R0's X
                // goes from 0 to 100. All other lines, and any trailing carriage return on the Y
                // field, are written back unchanged.
                File.WriteAllText(moved, text.Substring(0, coordinates) + string.Join("\n", text.Substring(coordinates).Split('\n')
                    .Select(l => l.Split('\t')).Select(t => t.Length == 3 && !t[0].StartsWith(";") ? t[0] + "\t" + (float.Parse(t[1]) + 100) + "\t" + t[2] : string.Join("\t", t))));

                // The split button's main part opens the file dialog, which FileDialog answers
                // with the moved file.
                TestHost.WithDialogs(() => host.Click("toolStripSplitButton2"), TestHost.FileDialog(moved));
                Assert.Equal(moved, host.Map._Template.filePath);
                Assert.Equal(14, host.Net.Nodes.Count);
                Assert.Equal(100f, host.Node<NodeViewModel>("R0").X);
                // Opening a file re-centres the map on the mean of the new coordinates, which is
                // 100 further east.
                Assert.Equal(host.Net.Nodes.Average(n => n.X), host.Map.MapCenter.X, 3);

                // 旧版打开 is hidden in the menu; its handler opens the same way
                TestHost.WithDialogs(() => host.Call("旧版打开ToolStripMenuItem_Click", null, EventArgs.Empty), TestHost.FileDialog(host.InpPath));
                Assert.Equal(host.InpPath, host.Map._Template.filePath);
                Assert.Equal(0f, host.Node<NodeViewModel>("R0").X);
                Assert.Equal(host.Net.Nodes.Average(n => n.X), host.Map.MapCenter.X, 3);

                // cancelling the dialog keeps what is open
                TestHost.WithDialogs(() => host.Click("toolStripSplitButton2"), f => DialogResult.Cancel);
                Assert.Equal(host.InpPath, host.Map._Template.filePath);
            }
        }

        [Fact]
        public void MiddleDragPansTheMap()
        {
            using (var host = new TestHost())
            {
                var before = host.Map.MapCenter;
                float zoom = host.Map.zoom;
                // A plain move first records the cursor position, so the drag is measured from
                // (100, 100).
                Mouse(host, "mapMouseMove", MouseButtons.None, 100, 100);
                Mouse(host, "mapMouseDown", MouseButtons.Middle, 100, 100);
                // Clears the redraw flag, so the true value that follows proves the drag requested
                // a redraw.
                Redrawn(host);
                Mouse(host, "mapMouseMove", MouseButtons.Middle, 150, 120);
                Assert.True(Redrawn(host));
                Mouse(host, "mapMouseUp", MouseButtons.Middle, 150, 120);
                // the map follows the cursor: 50 px right and 20 px down move the centre left and up
                Assert.Equal(before.X - 50 / zoom, host.Map.MapCenter.X, 3);
                Assert.Equal(before.Y + 20 / zoom, host.Map.MapCenter.Y, 3);

                // after the button is released, moving no longer pans
                Mouse(host, "mapMouseMove", MouseButtons.None, 300, 300);
                Assert.Equal(before.X - 50 / zoom, host.Map.MapCenter.X, 3);
            }
        }

        [Fact]
        public void WheelZoomsByATenthOfADoublingPerNotch()
        {
            using (var host = new TestHost())
            {
                // A delta of 120 is one notch. One notch up multiplies the zoom by 2^0.1, about
                // 1.072. Two notches down then divide by 2^0.2, which leaves the zoom at the start
                // value divided by 2^0.1.
                float zoom = host.Map.zoom;
                Redrawn(host);
                Mouse(host, "mapMouseWheel", MouseButtons.None, 300, 200, 120);
                Assert.Equal(zoom * Math.Pow(2, 0.1), host.Map.zoom, 3);
                Assert.True(Redrawn(host));
                Mouse(host, "mapMouseWheel", MouseButtons.None, 300, 200, -240);
                Assert.Equal(zoom / Math.Pow(2, 0.1), host.Map.zoom, 3);

                // a real wheel goes to the focused control, the viewer: over the map it zooms
                var map = (Control)host.Get("map");
                // The viewer's OnMouseWheel acts only when the cursor is over the map panel, so
                // the cursor is placed there first.
                Cursor.Position = map.PointToScreen(new Point(10, 10));
                host.Call("OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                // One notch up from the start value divided by 2^0.1 brings the zoom back to the
                // start value.
                Assert.Equal(zoom, host.Map.zoom, 3);
            }
        }

        [Fact]
        public void RightDragTurnsAndTiltsTheMapAndTheCubeFollows()
        {
            using (var host = new TestHost())
            {
                var map = (DMap)host.Get("map");
                // plan view: the cube shows its top face only
                Assert.Equal(new[] { "上" }, VisibleCubeFaces(host));
                // In the plan view the cube shows only its top face, so it has many purple pixels
                // and no dark blue ones.
                Assert.True(CubePixels(host, Color.Purple) > 1000);
                Assert.Equal(0, CubePixels(host, Color.DarkBlue));

                // A plain move first sets where the right-drag starts.
                Mouse(host, "mapMouseMove", MouseButtons.None, 400, 300);
                Mouse(host, "mapMouseDown", MouseButtons.Right, 400, 300);
                // 2.5 half turns per panel width and height; dragging up tilts away from the plan view
                Mouse(host, "mapMouseMove", MouseButtons.Right, 480, 240);
                Mouse(host, "mapMouseUp", MouseButtons.Right, 480, 240);
                // The turn is 450 degrees per panel width and the tilt 450 degrees per panel
                // height. For an 800 by 600 panel, 80 pixels right turn by 45 degrees and 60
                // pixels up tilt from 90 to 45.
                Assert.Equal(80 * 450.0 / map.Width, host.Map.Rotation, 3);
                Assert.Equal(90 - 60 * 450.0 / map.Height, host.Map.RotationF, 3);

                // the cube view is drawn with the same angles: now the front and left faces show too
                Assert.Equal(new[] { "左", "前", "上" }, VisibleCubeFaces(host));
                Assert.True(CubePixels(host, Color.DarkBlue) > 100);

                // after the release, moving no longer turns
                double rotation = host.Map.Rotation;
                // The move carries no button after the release, so the turn stays where the drag
                // left it.
                Mouse(host, "mapMouseMove", MouseButtons.None, 600, 100);
                Assert.Equal(rotation, host.Map.Rotation);
            }
        }

        [Fact]
        public void RightDragFoldsTheTurnAndClampsTheTilt()
        {
            using (var host = new TestHost())
            {
                var map = (DMap)host.Get("map");
                Mouse(host, "mapMouseMove", MouseButtons.None, 0, 300);
                Mouse(host, "mapMouseDown", MouseButtons.Right, 0, 300);
                // a panel width is 450 degrees: almost two widths fold back into (-180, 180];
                // further down than the plan view stays a plan view
                int x = 2 * map.Width - map.Width / 8;
                Mouse(host, "mapMouseMove", MouseButtons.Right, x, 400);
                Assert.Equal(x * 450.0 / map.Width - 720, host.Map.Rotation, 3);
                // Dragging 100 pixels down would tilt beyond the plan view, so the tilt stays at
                // 90.
                Assert.Equal(90, host.Map.RotationF);
                // 495 degrees the other way is -135; far up stops at the front view
                Mouse(host, "mapMouseMove", MouseButtons.Right, -map.Width / 10 * 11, 0);
                Assert.Equal(-map.Width / 10 * 11 * 450.0 / map.Width + 360, host.Map.Rotation, 3);
                Assert.Equal(0, host.Map.RotationF);
                Assert.Equal(new[] { "右", "后" }, VisibleCubeFaces(host));
                Mouse(host, "mapMouseUp", MouseButtons.Right, -map.Width / 10 * 11, 0);
            }
        }

        [Fact]
        public void WheelZoomStopsAtTheZoomLimits()
        {
            using (var host = new TestHost())
            {
                host.Map.zoom = 9999f;
                // Ten notches up would double 9999 to 19998; the zoom stops at 10000.
                Mouse(host, "mapMouseWheel", MouseButtons.None, 300, 200, 1200);
                Assert.Equal(10000f, host.Map.zoom);
                host.Map.zoom = 0.02f;
                // Ten notches down halve 0.02; the result is the lower limit, 0.01.
                Mouse(host, "mapMouseWheel", MouseButtons.None, 300, 200, -1200);
                Assert.Equal(0.01f, host.Map.zoom);
            }
        }

        [Fact]
        public void ViewMenuItemsSetTheViewAngles()
        {
            using (var host = new TestHost())
            {
                var centre = host.Map.MapCenter;
                float zoom = host.Map.zoom;

                // The default view sets both angles: a tilt of 45 and a turn of -45.
                host.Click("默认视角ToolStripMenuItem");
                Assert.Equal(45, host.Map.RotationF);
                Assert.Equal(-45, host.Map.Rotation);
                // The front and top views change only the tilt; the turn of -45 set by the default
                // view stays.
                host.Click("正视图ToolStripMenuItem");
                Assert.Equal(0, host.Map.RotationF);
                Assert.Equal(-45, host.Map.Rotation);
                host.Click("俯视图ToolStripMenuItem");
                Assert.Equal(90, host.Map.RotationF);

                // the tilt items set the angle their text names
                foreach (int i in new[] { 2, 3, 4, 5, 6, 7, 8 })
                {
                    Redrawn(host);
                    host.Click("toolStripMenuItem" + i);
                    // The menu text of each item is parsed as a number and must equal the tilt it
                    // sets; every click also requests a redraw.
                    Assert.Equal(double.Parse(((ToolStripItem)host.Get("toolStripMenuItem" + i)).Text), host.Map.RotationF);
                    Assert.True(Redrawn(host));
                }

                // 重置视角 turns back to the plan view and re-centres the panned, zoomed map
                host.Map.MapCenter = new PointF(500, 500);
                host.Map.zoom = 3;
                host.Click("重置视角ToolStripMenuItem");
                Assert.Equal(90, host.Map.RotationF);
                Assert.Equal(0, host.Map.Rotation);
                // Reset restores the centre and zoom computed at load, which were captured before
                // any item was clicked.
                Assert.Equal(centre, host.Map.MapCenter);
                Assert.Equal(zoom, host.Map.zoom);
            }
        }

        [Fact]
        public void ViewButtonAndCtrlRToggleBetweenPlanAndLastTilt()
        {
            using (var host = new TestHost())
            {
                host.Click("toolStripMenuItem4");   // 30
                // From a tilt of 30, the split button goes to the plan view, and the next click
                // returns to 30.
                host.Click("toolStripSplitButton1");
                Assert.Equal(90, host.Map.RotationF);
                host.Click("toolStripSplitButton1");
                Assert.Equal(30, host.Map.RotationF);

                // The pre-key handler must see Ctrl+R first; the KeyPress that follows with
                // character 18 is then handled and toggles the view from 30 back to plan.
                host.Call("MapViewer_PreKeyPress", host.Map, new PreviewKeyDownEventArgs(Keys.Control | Keys.R));
                var key = new KeyPressEventArgs((char)18);
                host.Call("MapViewer_KeyPress", host.Map, key);
                Assert.True(key.Handled);
                Assert.Equal(90, host.Map.RotationF);

                // the control character alone, without Ctrl+R seen first, does nothing
                host.Call("MapViewer_KeyPress", host.Map, new KeyPressEventArgs((char)18));
                Assert.Equal(90, host.Map.RotationF);
            }
        }

        [Fact]
        public void ZoomLabelAsksForTheZoom()
        {
            using (var host = new TestHost())
            {
                Redrawn(host);
                // The zoom label opens an input dialog; Fill types the value and confirms it.
                TestHost.WithDialogs(() => host.Click("label_zoom"), f => Fill(f, "2.5"));
                Assert.Equal(2.5f, host.Map.zoom);
                // The label shows the zoom with three decimals.
                Assert.Equal("Zoom：2.500", ((ToolStripItem)host.Get("label_zoom")).Text);
                Assert.True(Redrawn(host));

                // text that is no number leaves the zoom alone
                TestHost.WithDialogs(() => host.Click("label_zoom"), f => Fill(f, "abc"));
                Assert.Equal(2.5f, host.Map.zoom);
            }
        }

        [Fact]
        public void OrthoLabelTogglesOrthoMode()
        {
            using (var host = new TestHost())
            {
                var label = (ToolStripItem)host.Get("label_ZZ");
                Func<string> shown = () => host.Map.mapOption.IsOrtho ? "正交模式:开" : "正交模式:关";
                // the label tells the mode from the start
                Assert.Equal(shown(), label.Text);
                bool ortho = host.Map.mapOption.IsOrtho;
                // Each click flips the mode and updates the label text to match.
                host.Click("label_ZZ");
                Assert.Equal(!ortho, host.Map.mapOption.IsOrtho);
                Assert.Equal(shown(), label.Text);
                host.Click("label_ZZ");
                Assert.Equal(ortho, host.Map.mapOption.IsOrtho);
                Assert.Equal(shown(), label.Text);
            }
        }

        [Fact]
        public void DisplayItemsSetTheTemplatesDisplayOptionsAndRedraw()
        {
            using (var host = new TestHost())
            {
                var options = host.Template.mapOption;
                // Clears the redraw flag, clicks the item, and then requires both the new option
                // state and a redraw request. The item name serves as the failure message.
                Action<string, Func<bool>> check = (item, state) =>
                {
                    Redrawn(host);
                    host.Click(item);
                    Assert.True(state(), item);
                    Assert.True(Redrawn(host), item);
                };
                check("隐藏节点ToolStripMenuItem", () => !options._ShowJunction);
                check("显示节点ToolStripMenuItem", () => options._ShowJunction);
                check("隐藏阀门ToolStripMenuItem", () => !options._ShowValve);
                check("显示阀门ToolStripMenuItem", () => options._ShowValve);
                // The first three size items scale only nodes and the items ending in 1 scale only
                // links. Each check also proves the other multiplier is left alone, e.g. 小 leaves
                // the link size at 1.
                check("小ToolStripMenuItem", () => options.junction_multiply == 0.4f && options.Link_multiply == 1);
                check("中ToolStripMenuItem", () => options.junction_multiply == 0.6667f);
                check("大ToolStripMenuItem", () => options.junction_multiply == 1);
                check("小ToolStripMenuItem1", () => options.Link_multiply == 0.4f && options.junction_multiply == 1);
                check("中ToolStripMenuItem1", () => options.Link_multiply == 0.6667f);
                check("大ToolStripMenuItem1", () => options.Link_multiply == 1);
            }
        }

        [Fact]
        public void CtrlMiddleDragZoomsSoTheWholeBoxFits()
        {
            using (var host = new TestHost())
            {
                var map = (DMap)host.Get("map");
                host.Map.zoom = 10;
                // With the centre at the origin, the panel's middle pixel is the world point (0,
                // 0), and at zoom 10 each pixel is 0.1 units.
                host.Map.MapCenter = new PointF(0, 0);
                int x0 = map.Width / 2, y0 = map.Height / 2;
                void CtrlBox(int dx, int dy)
                {
                    // Hold makes Control.ModifierKeys report Ctrl. The finally block releases it
                    // even if a handler throws, so Ctrl cannot stay down for later tests.
                    TestHost.Hold(Keys.Control, true);
                    try
                    {
                        Mouse(host, "mapMouseMove", MouseButtons.None, x0, y0);
                        Mouse(host, "mapMouseDown", MouseButtons.Middle, x0, y0);
                        Mouse(host, "mapMouseMove", MouseButtons.Middle, x0 + dx, y0 + dy);
                        Mouse(host, "mapMouseUp", MouseButtons.Middle, x0 + dx, y0 + dy);
                    }
                    finally { TestHost.Hold(Keys.Control, false); }
                }
                // a box 20 m wide and 5 m high, from (0,0) to (20,5) on the map
                CtrlBox(200, -50);
                Assert.Equal(10, host.Map.MapCenter.X, 3);
                // The new zoom is the largest that fits both sides; e.g. for 800 by 600, min(40,
                // 120) is 40. The centre moves to the box's middle, x 10.
                Assert.Equal(Math.Min(map.Width / 20f, map.Height / 5f), host.Map.zoom);
                Assert.True(20 * host.Map.zoom <= map.Width && 5 * host.Map.zoom <= map.Height);
                // a click without a drag is an empty box: the zoom stops at its limit
                CtrlBox(0, 0);
                // A box with no size needs unbounded zoom, so the zoom stops at its upper limit.
                Assert.Equal(10000f, host.Map.zoom);
            }
        }

        [Fact]
        public void CubeFacesFitTheCubeView()
        {
            using (var host = new TestHost())
            {
                var cube = (DMap)host.Get("CubeView");
                Assert.Equal(new Size(120, 120), cube.Size);
                Assert.Equal(1f, cube.mapOption.zoom);
                var faces = cube._Template.network.Areas;
                // The cube view holds six named areas in this order, one per face.
                Assert.Equal(new[] { "右", "左", "后", "前", "上", "下" }, faces.Select(a => a.Name));
                // Each pair is a turn and a tilt: the plan view, an oblique view and a front view
                // turned round.
                foreach (var view in new[] { new[] { 0, 90 }, new[] { 45, 30 }, new[] { -135, 0 } })
                {
                    host.Map.Rotation = view[0];
                    host.Map.RotationF = view[1];
                    foreach (var node in faces.SelectMany(a => a.InnerNodes))
                    {
                        // Every corner of every face must project within ±60, half the cube view's
                        // 120 pixels, so it stays inside the view.
                        var p = (PointF)host.Call("CubeWorldPointToMapPoint", node, null);
                        Assert.InRange(p.X, -60, 60);
                        Assert.InRange(p.Y, -60, 60);
                    }
                }
            }
        }

        static void Mouse(TestHost host, string handler, MouseButtons button, int x, int y, int delta = 0)
        {
            // A move without a button reports no clicks; any pressed button counts as one click.
            // The delta is used only by wheel events.
            host.Call(handler, new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, x, y, delta));
        }

        /// <summary>Whether a redraw was requested since the last call (SetMapInvalidate sets _timerDraw).</summary>
        static bool Redrawn(TestHost host)
        {
            bool requested = (bool)host.Get("_timerDraw");
            host.Set("_timerDraw", false);
            return requested;
        }

        static string[] VisibleCubeFaces(TestHost host)
        {
            var cube = (DMap)host.Get("CubeView");
            // Faces are tested against the main map's camera and listed in the cube's area order.
            var camera = host.Map.GetCameraPosition();
            return cube._Template.network.Areas.Where(a => host.Map.IsFaceVisibleToCamera(a, camera)).Select(a => a.Name).ToArray();
        }

        static int CubePixels(TestHost host, Color colour)
        {
            var cube = (DMap)host.Get("CubeView");
            using (var bitmap = new Bitmap(cube.Width, cube.Height))
            {
                // Draws the cube view into a bitmap and counts the pixels whose ARGB exactly
                // equals the colour; blended edge pixels are not counted.
                cube.DrawToBitmap(bitmap, new Rectangle(0, 0, cube.Width, cube.Height));
                int count = 0;
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb()) count++;
                return count;
            }
        }

        static DialogResult Fill(Form dialog, string text)
        {
            // Single throws unless the dialog has exactly one text box among its direct child
            // controls.
            dialog.Controls.OfType<TextBox>().Single().Text = text;
            return DialogResult.OK;
        }
    }
}
