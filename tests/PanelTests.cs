/*
 * Drives the map viewer and its property panel the way a user would and checks what the panel, the
 * map and the template show afterwards. The helpers turn a world point into a screen pixel with
 * the viewer's own WorldPointToMapPoint and MapToScreen. They feed synthetic mouse events into the
 * map's private handlers and read PropertyForm controls by field name through TestHost reflection.
 * Each test builds its own TestHost and disposes it at the end. GlobalObject's static LockSelect
 * and ApplyFilter flags outlive the host, so the tests that switch them on switch them off again
 * before finishing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Hydro.MapView;
using Xunit;

namespace Hydro.MapUI.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// Reads an instance field of any visibility by name and casts it. A misspelt name makes
        /// TestHost.Field return null, so the GetValue call throws.
        /// </summary>
        static T Ctl<T>(object owner, string field) { return (T)TestHost.Field(owner, field).GetValue(owner); }

        /// <summary>Screen pixel of a world point on the map panel.</summary>
        static Point At(TestHost host, PointF world, float z = 0)
        {
            // The world point and its elevation go through the viewer's own projection first and
            // then through MapToScreen. The pixel is therefore wherever the current rotation, tilt
            // and zoom put it. Point.Round picks the nearest whole pixel.
            var mapPoint = (PointF)host.Call("WorldPointToMapPoint", world, z, null);
            return Point.Round((PointF)host.Call("MapToScreen", mapPoint, 0f));
        }
        static Point At(TestHost host, string node)
        {
            // Uses the node's elevation as well as its position, so the pixel matches where the
            // map draws the node even when the view is tilted.
            var n = host.Node<NodeViewModel>(node);
            return At(host, n.Position, n.Elev);
        }
        static void Mouse(TestHost host, string handler, MouseButtons button, Point p)
        {
            // Sends a single click (count 1) with no wheel delta to the named private handler of
            // the viewer.
            host.Call(handler, new MouseEventArgs(button, 1, p.X, p.Y, 0));
        }
        static void ClickMap(TestHost host, Point p)
        {
            // A down and an up at the same pixel, with no move in between, so the map treats it as
            // a click rather than as a box.
            Mouse(host, "mapMouseDown", MouseButtons.Left, p);
            Mouse(host, "mapMouseUp", MouseButtons.Left, p);
        }
        static void DragMap(TestHost host, Point a, Point b)
        {
            // A single move between down and up is enough for the map to treat it as a box from a
            // to b.
            Mouse(host, "mapMouseDown", MouseButtons.Left, a);
            Mouse(host, "mapMouseMove", MouseButtons.Left, b);
            Mouse(host, "mapMouseUp", MouseButtons.Left, b);
        }
        /// <summary>
        /// Reads the panel list's items as strings; the cast throws if an item is not a string.
        /// </summary>
        static string[] Listed(PropertyForm p) { return Ctl<ListBox>(p, "listBox1").Items.Cast<string>().ToArray(); }

        [Fact]
        public void SelectionShowsInPanelAndListFiltersPicksCentresAndSelectsAll()
        {
            using (var host = new TestHost())
            {
                var p = host.Property;
                var j0 = host.Node<NodeViewModel>("J0");
                // A click on J0's pixel alone selects J0 and shows it in the grid and the list.
                ClickMap(host, At(host, "J0"));
                Assert.Same(j0, p.propertyGrid.SelectedObject);
                Assert.Equal("节点 Properties", p.Text);
                Assert.Equal(new[] { "J0" }, Listed(p));

                // a box around R0 and J0 shows both nodes and the pipe between them
                DragMap(host, At(host, "R0") + new Size(-8, -8), At(host, "J0") + new Size(8, 8));
                // Sorted by ID because only membership matters, not the order in which the box
                // collected the objects.
                Assert.Equal(new[] { "J0", "P0", "R0" }, p.propertyGrid.SelectedObjects.Cast<IBaseViewModel>().Select(o => o.ID).OrderBy(s => s));

                // With only-show-selected off, the list shows every object of the chosen type
                // instead of just the selection.
                Ctl<CheckBox>(p, "checkBox_OnlyShowSelected").Checked = false;
                Ctl<ComboBox>(p, "comboBox_type").SelectedItem = MapViewEnum.MapObjectType.Meter;
                Assert.Equal(new[] { "M0", "M1", "M2", "M3", "M4", "M5", "M6" }, Listed(p));
                // Typing into the search box filters the list immediately; M6 is the only meter
                // whose ID contains "M6".
                Ctl<TextBox>(p, "textBox_search").Text = "M6";
                Assert.Equal(new[] { "M6" }, Listed(p));

                var list = Ctl<ListBox>(p, "listBox1");
                // Selecting a row in the list selects that object in the property grid.
                list.SelectedIndex = 0;
                Assert.Same(host.Node<NodeViewModel>("M6"), p.propertyGrid.SelectedObject);
                TestHost.Invoke(p, "listBox1_DoubleClick", list, EventArgs.Empty);
                var map = (DMap)host.Get("map");
                // A double-click centres the map on the object, so M6 lands on the panel's middle
                // pixel, e.g. (400, 300) for an 800 by 600 panel.
                Assert.Equal(new Point(map.Width / 2, map.Height / 2), At(host, "M6"));

                // The search is cleared first so that select-all acts on all seven meters; the
                // Meter type filter stays on.
                Ctl<TextBox>(p, "textBox_search").Text = "";
                Ctl<ToolStripMenuItem>(p, "全选ToolStripMenuItem").PerformClick();
                // Select-all selects exactly the listed objects, in list order. The box selection
                // made earlier, including J0, is dropped.
                Assert.Equal(Listed(p), host.Map.selectedObjs.Select(o => o.ID));
                Assert.True(host.Map.selectedObjs.All(o => o.Selected) && !j0.Selected);
                Assert.Equal(7, p.propertyGrid.SelectedObjects.Length);
                // the map's tools (水平旋转, 缩放) act on the panel's selection
                Assert.Equal(Listed(p), p.selectionSet.selectedObjects.Select(o => o.ID));
            }
        }

        [Fact]
        public void EditInGridRedrawsAndWarnsOnceInBrowseMode()
        {
            using (var host = new TestHost())
            {
                var grid = host.Property.propertyGrid;
                // Raises the grid's value-changed handler directly, with a null item and an old
                // value of 0, standing for any edit.
                Action edit = () => TestHost.Invoke(grid, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(null, 0f));
                // The redraw flag is cleared first, so a true value afterwards proves that the
                // edit itself requested a redraw.
                host.Set("_timerDraw", false);
                // An empty list of dialog titles means an edit in normal mode opens no dialog.
                Assert.Empty(TestHost.WithDialogs(edit));
                Assert.True((bool)host.Get("_timerDraw"));

                host.Click("浏览模式ToolStripMenuItem");
                // Reloading after the mode switch puts the template into the state whose edits
                // raise the warning.
                host.Map.SetData(host.Template);
                Assert.Contains("重复器展开中", TestHost.WithDialogs(edit));
                // The second edit in the same state shows no dialog: the warning appears only
                // once.
                Assert.Empty(TestHost.WithDialogs(edit));
            }
        }

        [Fact]
        public void LockLabelMakesMapClicksOnlyShowObjectsAndFilterLabelFiltersByTag()
        {
            using (var host = new TestHost())
            {
                var p = host.Property;
                var j0 = host.Node<NodeViewModel>("J0");
                var lockLabel = Ctl<Label>(p, "label_lock");
                // Invoking the label's OnClick toggles GlobalObject.LockSelect, as a real click on
                // the label would.
                TestHost.Invoke(lockLabel, "OnClick", EventArgs.Empty);
                Assert.True(GlobalObject.LockSelect);
                ClickMap(host, At(host, "J0"));
                Assert.Same(j0, p.propertyGrid.SelectedObject);
                DragMap(host, At(host, "R0") + new Size(-8, -8), At(host, "J0") + new Size(8, 8));
                // While selection is locked, a box still fills the grid with its three objects.
                // The map's own selection list stays empty and J0 is not marked selected.
                Assert.Equal(3, p.propertyGrid.SelectedObjects.Length);
                Assert.Empty(host.Map.selectedObjs);
                Assert.False(j0.Selected);
                // The second click unlocks again; the flag is static, so leaving it on would
                // change the behaviour of later tests.
                TestHost.Invoke(lockLabel, "OnClick", EventArgs.Empty);
                Assert.False(GlobalObject.LockSelect);

                Ctl<CheckBox>(p, "checkBox_OnlyShowSelected").Checked = false;
                var offered = new List<string>();
                // The filter label opens FormFilter modally. The answer callback records the
                // offered tags, ticks 2楼 and closes the dialog with OK.
                TestHost.WithDialogs(() => TestHost.Invoke(Ctl<Label>(p, "label_filter"), "OnClick", EventArgs.Empty), f =>
                {
                    var box = ((FormFilter)f).checkedListBox;
                    offered.AddRange(box.Items.Cast<string>());
                    box.SetItemChecked(box.Items.IndexOf("2楼"), true);
                    return DialogResult.OK;
                });
                // Distinct and OrderBy keep the check independent of how often the answer runs and
                // of the order the tags are offered in.
                Assert.Equal(new[] { "1楼", "2楼", "3楼" }, offered.Distinct().OrderBy(t => t));
                // With only 2楼 ticked, the list holds just the objects tagged with it: the same
                // six that the 2楼 floor item shows.
                Assert.Equal(new[] { "J3", "M2", "M3", "P2", "P6", "P7" }, Listed(p));
                Assert.True(GlobalObject.ApplyFilter);
                // ApplyFilter is static and stays set after the dialog, so it is cleared here by
                // hand.
                GlobalObject.ApplyFilter = false;
            }
        }

        [Fact]
        public void MagnifierShowsBoxedObjectsEnlarged()
        {
            using (var host = new TestHost())
            {
                // Two nodes and the pipe that joins them, as a box around R0 and J0 would collect
                // them.
                var objs = new List<IBaseViewModel> { host.Node<NodeViewModel>("R0"), host.Node<NodeViewModel>("J0"), host.Link("P0") };
                using (var magnifier = new Form_Magnifier(objs))
                {
                    magnifier.Show();
                    // DoEvents processes the messages queued by Show, so the viewer is laid out
                    // and loaded before it is inspected.
                    Application.DoEvents();
                    var viewer = magnifier.viewer;
                    // The magnifier's viewer holds its own template containing only the given
                    // objects, split into nodes and links.
                    Assert.Equal(new[] { "J0", "R0" }, viewer._Template.network.Nodes.Select(n => n.ID).OrderBy(id => id));
                    Assert.Equal(new[] { "P0" }, viewer._Template.network.Links.Select(l => l.ID));
                    Assert.Equal(5f, viewer.MapCenter.X, 3);
                    // The boxed objects fill the smaller magnifier, so its zoom is well above the
                    // main map's. The message shows both values on failure.
                    Assert.True(viewer.zoom > 1.5f * host.Map.zoom, viewer.zoom + " vs " + host.Map.zoom);
                }
                // a box over empty map: the smallest zoom, which the area labels' font can be drawn at
                using (var magnifier = new Form_Magnifier(new List<IBaseViewModel>()))
                {
                    magnifier.Show();
                    Application.DoEvents();
                    // Refresh forces a paint; the zoom asserted next is the one in force after
                    // that paint.
                    magnifier.viewer.Refresh();
                    Assert.Equal(0.01f, magnifier.viewer.zoom);
                }
            }
        }

        [Fact]
        public void FloorsMenuListsFloorsShowsOneEditsRegionsAndSavesView()
        {
            using (var host = new TestHost())
            {
                // Rebuilds the floor submenu from the floor tags found on the network's objects.
                host.Click("刷新楼层ToolStripMenuItem");
                var floors = ((ToolStripMenuItem)host.Get("ToolStripMenuItem_Floor")).DropDownItems;
                Assert.Equal(new[] { "1楼", "2楼", "3楼" }, floors.Cast<ToolStripItem>().Select(i => i.Text));
                // Clears M0's tags so that the floor item below also has to cope with an object
                // that has no tag list.
                host.Node<NodeViewModel>("M0").Tags = null; // an object without tags is on no floor
                // The submenu is sorted by floor, so index 1 is 2楼.
                floors[1].PerformClick();
                // Only objects tagged 2楼 stay visible, listed in MapObjects order.
                Assert.Equal(new[] { "J3", "M2", "M3", "P2", "P6", "P7" }, host.Net.MapObjects.Where(o => o.Visible).Select(o => o.ID));

                host.Click("楼层管理ToolStripMenuItem");
                // Click returns while the editor is still open, so the editor is shown without
                // blocking; Single also proves only one editor is open.
                var editor = Application.OpenForms.OfType<Form_EditFloors>().Single();
                editor.btn_Add.PerformClick();
                editor.tb_Name.Text = "屋顶";
                editor.tb_Min.Text = "9";
                editor.tb_Max.Text = "12";
                editor.btn_Save.PerformClick();
                editor.btn_Add.PerformClick();
                // The second Add starts a new row that Delete removes again, so only the saved
                // region remains.
                editor.btn_Delete.PerformClick();
                editor.Close();
                var region = Assert.Single(host.Template.Regions);
                Assert.Equal("屋顶", region.Name);
                Assert.Equal(9f, region.MinElev);
                Assert.Equal(12f, region.MaxElev);

                // The zoom and centre are set by hand so that the saved view differs from the one
                // computed at load.
                host.Map.zoom = 7f;
                host.Map.MapCenter = new PointF(20, 5);
                host.Click("保存楼层视角ToolStripMenuItem");
                host.Map.Clear();
                // A fresh SetData normally centres on the nodes' mean; after the view has been
                // saved, it restores the stored zoom and centre instead.
                host.Map.SetData(host.Template);
                Assert.Equal(7f, host.Map.zoom);
                Assert.Equal(new PointF(20, 5), host.Map.MapCenter);
            }
        }

        /// <summary>A picture whose top-left quarter is red and the rest blue.</summary>
        static string Picture(TestHost host)
        {
            // The picture lives in the host's folder, so it is deleted along with the folder when
            // the host is disposed.
            var file = Path.Combine(host.Folder, "plan.png");
            using (var bmp = new Bitmap(40, 40))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 0, 0, 20, 20);
                bmp.Save(file, ImageFormat.Png);
            }
            return file;
        }
        static Bitmap Render(TestHost host)
        {
            // Paints the map into an off-screen bitmap by calling OnPaint with a clip covering the
            // whole panel; no screen capture is involved. The caller disposes the bitmap.
            var map = (DMap)host.Get("map");
            var bmp = new Bitmap(map.Width, map.Height);
            using (var g = Graphics.FromImage(bmp))
                TestHost.Invoke(map, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, map.Width, map.Height)));
            return bmp;
        }

        [Fact]
        public void BackgroundPictureIsAddedPlacedToggledAndCleared()
        {
            using (var host = new TestHost())
            {
                var source = Picture(host);
                // FileDialog types the picture's path into the open dialog; a non-empty title list
                // proves that a dialog did open.
                var titles = TestHost.WithDialogs(() => host.Click("添加底图ToolStripMenuItem"), TestHost.FileDialog(source));
                Assert.NotEmpty(titles);
                var bg = host.Template.BackGroundImg_FullPath;
                // The picture is copied byte for byte into the template's own background path;
                // that copy is what clearing deletes later.
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(bg));
                // After a picture is added, the mouse is in AdjustPic mode, so the next drag
                // places the picture.
                Assert.Equal(MapViewEnum.MouseState.AdjustPic, host.Get("_mouseState"));

                // The drag sets the picture's two corners from its start and end pixels, giving an
                // 80-pixel square.
                DragMap(host, new Point(50, 50), new Point(130, 130));
                var p1 = host.Template.BackGroundPoint1;
                var p2 = host.Template.BackGroundPoint2;
                Assert.Equal(new Point(50, 50), At(host, p1));
                Assert.Equal(new Point(130, 130), At(host, p2));
                Assert.True(host.Map.mapOption.isShowPic);
                using (var shot = Render(host))
                {
                    // The 40-pixel picture is stretched over 80 pixels, so its red quarter covers
                    // 50 to 90. Pixel (70, 70) is therefore red and (110, 110) blue.
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(70, 70).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(110, 110).ToArgb());
                }

                host.Click("设置底图ToolStripMenuItem");
                Assert.Equal(MapViewEnum.MouseState.AdjustPic, host.Get("_mouseState"));
                // The new square is 40 pixels, so the red quarter now covers x 60 to 80 and y 40
                // to 60, and (70, 50) falls inside it.
                DragMap(host, new Point(60, 40), new Point(100, 80));
                Assert.Equal(new Point(60, 40), At(host, host.Template.BackGroundPoint1));
                using (var shot = Render(host))
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(70, 50).ToArgb());

                host.Click("显示隐藏底图ToolStripMenuItem");
                Assert.False(host.Map.mapOption.isShowPic);
                using (var shot = Render(host))
                    Assert.NotEqual(Color.Red.ToArgb(), shot.GetPixel(70, 50).ToArgb());
                host.Click("显示隐藏底图ToolStripMenuItem");
                Assert.True(host.Map.mapOption.isShowPic);
                host.Click("清除底图ToolStripMenuItem");
                Assert.False(host.Map.mapOption.isShowPic);
                // Clearing hides the picture and deletes the copy in the template's folder.
                Assert.False(File.Exists(bg));
            }
        }

        [Fact]
        public void ListFiltersFloorTagPickAndPictureCorners()
        {
            using (var host = new TestHost())
            {
                // SelectionSet.View: exact type, case-sensitive id text, every tag, and the selection
                var set = new SelectionSet { net = host.Net, OnlyViewSelected = false, filterType = MapViewEnum.MapObjectType.Junction };
                // Filtering by type gives only Junction objects: J0 to J4 and no other kind of
                // node.
                Assert.Equal(new[] { "J0", "J1", "J2", "J3", "J4" }, set.View);
                set.filterType = MapViewEnum.MapObjectType.NONE;
                set.FilterString = "P1";
                // "P1" matches every ID that contains it, so P10 and P11 are listed as well.
                Assert.Equal(new[] { "P1", "P10", "P11" }, set.View);
                set.FilterString = "p1";
                // The lower-case "p1" matches nothing: the text match is case-sensitive.
                Assert.Empty(set.View);
                host.Node<NodeViewModel>("M6").Tags.Add("立管");
                set.FilterString = "";
                set.FilterTags.AddRange(new[] { "3楼", "立管" });
                // With two tags, only objects carrying both are listed; M6 is the only one with 3楼
                // and 立管.
                Assert.Equal(new[] { "M6" }, set.View);
                Assert.Same(host.Node<NodeViewModel>("M6"), Assert.Single(set.CurrentSelectedObjects));
                set.FilterTags.Clear();
                set.OnlyViewSelected = true;
                set.selectedObjects = new List<IBaseViewModel> { host.Node<NodeViewModel>("J0"), host.Node<NodeViewModel>("M1") };
                set.filterType = MapViewEnum.MapObjectType.Meter;
                // Once only-view-selected is on, the type and the selection both apply: of J0 and
                // M1, only the meter M1 is listed.
                Assert.Equal(new[] { "M1" }, set.View);

                // floors: whole numbers from -10 to 999 followed by 楼, in floor order
                host.Node<NodeViewModel>("R0").Tags.AddRange(new[] { "-1楼", "B1楼", "1000楼" });
                host.Node<NodeViewModel>("T0").Tags.Add("10楼");
                host.Click("刷新楼层ToolStripMenuItem");
                var floors = ((ToolStripMenuItem)host.Get("ToolStripMenuItem_Floor")).DropDownItems;
                // The items are sorted as numbers, so 10楼 comes after 3楼 rather than after 1楼.
                Assert.Equal(new[] { "-1楼", "1楼", "2楼", "3楼", "10楼" }, floors.Cast<ToolStripItem>().Select(i => i.Text));
                // Index 0 is -1楼, which only R0 carries.
                floors[0].PerformClick();
                Assert.Equal(new[] { "R0" }, host.Net.MapObjects.Where(o => o.Visible).Select(o => o.ID));

                // the picture stands upright whichever corner the drag starts from
                File.Copy(Picture(host), host.Template.BackGroundImg_FullPath);
                host.Click("设置底图ToolStripMenuItem");
                // The drag runs from bottom-right to top-left, the reverse of the earlier drag.
                DragMap(host, new Point(130, 130), new Point(50, 50));
                using (var shot = Render(host))
                {
                    // Red appears at the top-left as before, with blue to its right and below it,
                    // so the image is not flipped.
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(70, 70).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(110, 70).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(70, 110).ToArgb());
                }
            }
        }
    }
}
