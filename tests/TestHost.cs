using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Hydro.MapUI;
using Hydro.MapView;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hydro.MapUI.Tests
{
    /// <summary>
    /// The example host's arrangement: a shown form with the MapViewer docked and the PropertyForm
    /// docked right, registered in GlobalObject, and sample.inp loaded through SetData. Each test
    /// gets a fresh copy of sample.inp in its own folder.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public readonly Form Form = new Form { Width = 1000, Height = 600 };
        public readonly MapViewer Map = new MapViewer(true) { Dock = DockStyle.Fill };
        public readonly PropertyForm Property = new PropertyForm { Dock = DockStyle.Right, Width = 200 };
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "hydro-test-" + Guid.NewGuid().ToString("N"));
        public readonly string InpPath;
        public Template Template;

        public TestHost(bool load = true)
        {
            Directory.CreateDirectory(Folder);
            InpPath = Path.Combine(Folder, "sample.inp");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.inp"), InpPath);
            Form.Controls.Add(Map);
            Form.Controls.Add(Property);
            GlobalObject.map = Map;
            GlobalObject.PropertyForm = Property;
            GlobalObject.LockSelect = false;
            Form.Show();
            Application.DoEvents();
            if (load)
            {
                Template = new Template { filePath = InpPath };
                Map.SetData(Template);
            }
        }

        public MapViewNetWork Net { get { return Map._Template.network; } }
        public T Node<T>(string id) where T : class { return Net.Nodes.Find(n => n.ID == id) as T; }
        public LinkViewModel Link(string id) { return Net.Links.Find(l => l.ID == id) as LinkViewModel; }

        /// <summary>Calls a (private) member of the MapViewer by name, as its own handlers do.</summary>
        public object Call(string name, params object[] args) { return Invoke(Map, name, args); }
        public object Get(string name) { return Field(Map, name).GetValue(Map); }
        public void Set(string name, object value) { Field(Map, name).SetValue(Map, value); }

        public static object Invoke(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
        public static FieldInfo Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>Clicks a toolbar or menu item of the MapViewer by its field name.</summary>
        public void Click(string itemField)
        {
            var item = (ToolStripItem)Get(itemField);
            if (item is ToolStripSplitButton split) split.PerformButtonClick();
            else item.PerformClick();
        }

        /// <summary>
        /// Runs action while every modal dialog that opens is answered: answer(form) may fill it
        /// and returns the DialogResult to close it with. Returns the titles of the dialogs seen.
        /// </summary>
        public static System.Collections.Generic.List<string> WithDialogs(Action action, Func<Form, DialogResult> answer = null)
        {
            var seen = new System.Collections.Generic.List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || !f.Visible) continue;
                    seen.Add(f.Text);
                    f.DialogResult = answer == null ? DialogResult.OK : answer(f);
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (var y in All(x)) yield return y; }
        }

        /// <summary>
        /// Answers Mono's open/save dialog: opens an empty folder of its own (Mono remembers the folder,
        /// so it must outlive the test, and it lists no pictures, whose thumbnails Mono makes on a thread
        /// that throws once the dialog is gone), types the file's full path and presses Open/Save after
        /// this tick, so that a message box it raises can be answered (with Yes). Gives up with Cancel
        /// after about 3 seconds.
        /// </summary>
        public static Func<Form, DialogResult> FileDialog(string path)
        {
            return f =>
            {
                var box = All(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (box == null) return DialogResult.Yes;
                f.Tag = (f.Tag as int? ?? 0) + 1;
                if ((int)f.Tag == 1)
                {
                    var view = All(f).First(c => c.GetType().Name == "MWFFileView");
                    var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "hydro-test-dialogs")).FullName;
                    view.GetType().GetMethod("ChangeDirectory", BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(object), typeof(string) }, null).Invoke(view, new object[] { null, folder });
                    box.Text = path;
                    f.BeginInvoke((Action)All(f).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick);
                }
                return (int)f.Tag > 60 ? DialogResult.Cancel : DialogResult.None;
            };
        }

        /// <summary>
        /// Control.ModifierKeys reads Mono's X11 keyboard state table; setting its Ctrl or Shift
        /// entry stands in for holding that key down.
        /// </summary>
        public static void Hold(Keys modifier, bool down)
        {
            var keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11")
                .GetField("Keyboard", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            var table = (byte[])keyboard.FieldType.GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(keyboard.GetValue(null));
            table[modifier == Keys.Shift ? 0x10 : 0x11] = (byte)(down ? 0x80 : 0);   // VK_SHIFT, VK_CONTROL
            Assert.Equal(down ? modifier : Keys.None, Control.ModifierKeys);
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
