/*
 * Shows map objects' properties in a DevExpress property grid, with a list box of objects filtered
 * by type, ID text, tags and rule predicates. SetObjs is the entry point for a new selection. It
 * cleans the list, stores a copy in selectionSet, shows one object or many in the grid, and
 * refreshes the list. RefreshListBox copies the filter controls into selectionSet and reads its
 * View property, which also rebuilds CurrentSelectedObjects in the same order. List box clicks and
 * the select-all menu rely on that order to map an item index to its object. The lock and filter
 * labels toggle flags on GlobalObject.
 */
using DevExpress.XtraVerticalGrid;
using Hydro.MapView;
using Hydro.MapView.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Hydro.MapUI
{
    public partial class PropertyForm : UserControl
    {
        #region "私有字段"

        private static Dictionary<object, List<object>> _selectedObjectsDict = new Dictionary<object, List<object>>();
        /// <summary>
        /// The last object given to SetObj(IBaseViewModel).
        /// </summary>
        private IBaseViewModel? _selectedObject = null;
        /// <summary>
        /// Set from the runtime type in SetObj and used there to choose the title text.
        /// </summary>
        private MapViewEnum.MapObjectType _selectedType = MapViewEnum.MapObjectType.NONE;
        private List<SelectionSet> selectionSets;
        /// <summary>
        /// Holds the filter state and the selected and currently listed objects; the list box items
        /// come from its View.
        /// </summary>
        public SelectionSet selectionSet = new SelectionSet();
        #endregion

        #region "公共属性"

        /// <summary>
        /// The host form passed to SetWindows and returned by GetWindow.
        /// </summary>
        private Form fr = null;
        /// <summary>
        /// When false, the next property edit shows a warning once and this flag goes back to true.
        /// </summary>
        private bool _isEnable = true;

        #endregion


        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 全选ToolStripMenuItem;
        public PropertyGridControl propertyGrid;

        public PropertyForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The argument is stored as it is in _isEnable, so passing false arms the one-time warning
        /// in propertyGrid_PropertyValueChanged.
        /// </summary>
        public void SetEnabled(bool isReadOnly)
        {
            _isEnable = isReadOnly;
        }
        /// <summary>
        /// Places the control beside the host form. When the form is maximized, the control sits
        /// inside its right edge, 50 pixels lower and 50 shorter. Otherwise it starts 15 pixels
        /// inside the form's right edge at full height. For example, a form with Left 100 and Width
        /// 800 puts the control at X 885.
        /// </summary>
        public void SetWindows(Form mg)
        {
            if (mg.WindowState == FormWindowState.Maximized)
            {
                this.Height = mg.Height- 50;
                this.Location = new System.Drawing.Point(mg.Left + mg.Width - this.Width, mg.Top+50);
            }
            else
            {
                this.Height = mg.Height;
                this.Location = new System.Drawing.Point(mg.Left + mg.Width - 15, mg.Top);
            }
            fr = mg;
        }

        public Form GetWindow()
        {
            return fr;
        }
        /// <summary>
        /// Shows any object and titles the control with its runtime type name; o must not be null
        /// because GetType is called on it.
        /// </summary>
        public void SetObj(object o)
        {
            propertyGrid.SelectedObject = o;
            this.Text = o.GetType().Name;
        }
        public void SetObj(IBaseViewModel selectedObject)
        {
            // Locks on the passed instance, so this runs one at a time with other code that locks
            // the same object.
            lock (selectedObject)
            {
                _selectedObject = selectedObject;
                // The first matching type wins; an unmatched object is still shown, with type
                // NONE.
                if (_selectedObject is JunctionViewModel jun)
                {
                    _selectedType = MapViewEnum.MapObjectType.Junction;
                    propertyGrid.SelectedObjects = new[] { jun };
                }
                else if (_selectedObject is ReservoirViewModel res)
                {
                    _selectedType = MapViewEnum.MapObjectType.Reservoir;
                    propertyGrid.SelectedObjects = new[] { res };
                }
                else if (_selectedObject is TankViewModel tank)
                {
                    _selectedType = MapViewEnum.MapObjectType.Tank;
                    propertyGrid.SelectedObjects = new[] { tank };
                }
                else if (_selectedObject is PipeViewModel pipe)
                {
                    _selectedType = MapViewEnum.MapObjectType.Pipe;
                    propertyGrid.SelectedObjects = new[] { pipe };
                }
                else if (_selectedObject is ValveViewModel valve)
                {
                    _selectedType = MapViewEnum.MapObjectType.Valve;
                    propertyGrid.SelectedObjects = new[] { valve };
                }
                else if (_selectedObject is RepeaterViewModel rep)
                {
                    _selectedType = MapViewEnum.MapObjectType.Repeater;
                    propertyGrid.SelectedObjects = new[] { rep };
                }
                else if (_selectedObject is MeterViewModel met)
                {
                    _selectedType = MapViewEnum.MapObjectType.Meter;
                    propertyGrid.SelectedObjects = new[] { met };
                }
                else if (_selectedObject is PumpViewModel pump)
                {
                    _selectedType = MapViewEnum.MapObjectType.Pump;
                    propertyGrid.SelectedObjects = new[] { pump };
                }
                else if (_selectedObject is NozzleViewModel nozzle)
                {
                    _selectedType = MapViewEnum.MapObjectType.Nozzle;
                    propertyGrid.SelectedObjects = new[] { nozzle };
                }
                else
                {
                    _selectedType = MapViewEnum.MapObjectType.NONE;
                    propertyGrid.SelectedObjects = new[] { selectedObject };
                }
                // Only six types set a title; Meter, Pump, Nozzle and NONE keep the previous Text.
                switch (_selectedType)
                {
                    case MapViewEnum.MapObjectType.Junction:
                        Text = $@"节点 {"Properties"}";
                        break;
                    case MapViewEnum.MapObjectType.Reservoir:
                        Text = $@"水库 {"Properties"}";
                        break;
                    case MapViewEnum.MapObjectType.Tank:
                        Text = $@"水池 {"Properties"}";
                        break;

                    case MapViewEnum.MapObjectType.Pipe:
                        Text = $@"管线 {"Properties"}";
                        break;
                    case MapViewEnum.MapObjectType.Valve:
                        Text = $@"阀门 {"Properties"}";
                        break;
                    case MapViewEnum.MapObjectType.Repeater:
                        Text = $@"重复器 {"Properties"}";
                        break;
                }
            }
        }

        /// <summary>
        /// View uses this network's MapObjects as its source when OnlyViewSelected is false.
        /// </summary>
        public void SetNet(MapViewNetWork net)
        {
            selectionSet.net = net;
        }

        /// <summary>
        /// Changes the caller's list in place. It drops nulls and gives every item a TagList, so
        /// tag filtering and label_filter_Click can read Tags without null checks.
        /// </summary>
        public void SetObjs(List<IBaseViewModel>? selectedObjects)
        {
            if (selectedObjects == null)
                return;
            selectedObjects.RemoveAll(obj => obj == null);
            selectedObjects.ForEach(obj =>
            {
                if (obj.Tags == null)
                {
                    obj.Tags = new TagList();
                }
            });
            // ToList stores a copy, so later edits to the caller's list do not change
            // selectionSet.
            selectionSet.selectedObjects = selectedObjects.ToList();
            // An empty list goes to ShowProperties and leaves the grid with no objects.
            if (selectedObjects.Count == 1)
                SetObj(selectedObjects[0]);
            else
                ShowProperties(selectedObjects);
            // The list is refreshed here only when it shows the selection; a whole-network list
            // does not depend on it.
            if (selectionSet.OnlyViewSelected)
                RefreshListBox();
        }

        private void PropertyForm_Load_1(object sender, EventArgs e)
        {

        }


        private void comboBox_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshListBox();
        }

        /// <summary>
        /// The filters must be copied before View is read, because View applies them and rebuilds
        /// CurrentSelectedObjects.
        /// </summary>
        private void RefreshListBox()
        {
            // With nothing chosen yet, SelectedItem is null and is treated as NONE, meaning no
            // type filter.
            selectionSet.filterType = comboBox_type.SelectedItem == null ? MapViewEnum.MapObjectType.NONE : (MapViewEnum.MapObjectType)comboBox_type.SelectedItem;
            selectionSet.FilterString = textBox_search.Text;
            selectionSet.OnlyViewSelected = checkBox_OnlyShowSelected.Checked;
            listBox1.Items.Clear();
            // Items are added in View order, so list index i refers to
            // selectionSet.CurrentSelectedObjects[i].
            listBox1.Items.AddRange(selectionSet.View.ToArray());
        }



        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no item is selected, for example after Items.Clear.
            if (listBox1.SelectedIndex < 0) return;
            SetObj(selectionSet.CurrentSelectedObjects[listBox1.SelectedIndex]);
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0) return;
            // Centres the map on the object under the same index, then repaints.
            GlobalObject.map.setCenter(selectionSet.CurrentSelectedObjects[listBox1.SelectedIndex]);
            GlobalObject.map.SetMapInvalidate();
        }

        /// <summary>
        /// Cancels the close and hides instead, so the instance and its selection state stay alive.
        /// </summary>
        private void PropertyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Warns once while _isEnable is false, then re-enables so later edits pass silently.
            // The map is repainted in both cases.
            if (!_isEnable)
            {
                MessageBox.Show("当前状态的修改将不会被保存", "重复器展开中");
                _isEnable = true;
            }
            GlobalObject.map.SetMapInvalidate();
        }

        /// <summary>
        /// Null input gives the grid a null array. If enumerating the sequence throws, the method
        /// returns and the grid keeps its objects.
        /// </summary>
        public void ShowProperties(IEnumerable<IBaseViewModel> selectedObjects)
        {
            IBaseViewModel[]? c = null;
            try
            {
                if (selectedObjects != null)
                    c = selectedObjects.ToArray();
            }
            catch
            {
                return;
            }
            propertyGrid.SelectedObjects = c;
        }

        private void textBox_search_TextChanged(object sender, EventArgs e)
        {
            RefreshListBox();
        }

        private void checkBox_OnlyShowSelected_CheckedChanged(object sender, EventArgs e)
        {
            RefreshListBox();
        }

        /// <summary>
        /// Toggles GlobalObject.LockSelect: blue with a closed lock when on, green with an open
        /// lock when off.
        /// </summary>
        private void label_lock_Click(object sender, EventArgs e)
        {
            var label = (DevExpress.XtraEditors.LabelControl)(sender);
            GlobalObject.LockSelect = !GlobalObject.LockSelect;
            if (GlobalObject.LockSelect)
            {
                label.BackColor = System.Drawing.Color.Blue;
                label.Text = "🔒";
            }
            else
            {
                label.BackColor = System.Drawing.Color.Green;
                label.Text = "🔓";
            }
        }

        /// <summary>
        /// Collects tags from the selected objects, or from every network object when the list
        /// shows the whole network. It removes duplicates and offers them in FormFilter. For
        /// example, tags {A,B} and {B} give A,B,B, then A,B.
        /// </summary>
        private void label_filter_Click(object sender, EventArgs e)
        {
            var label = (DevExpress.XtraEditors.LabelControl)(sender);
            TagList tags = new TagList();
            List<IBaseViewModel> views = selectionSet.OnlyViewSelected ? selectionSet.selectedObjects : selectionSet.net.MapObjects;
            foreach (var view in views)
            {
                tags.AddRange(view.Tags);
            }
            var o = tags.Distinct().ToList();
            tags.Clear();
            tags.AddRange(o);
            var form = new FormFilter(tags);
            // Filters change only on OK; the dialog's tags and rules replace the old ones.
            if (form.ShowDialog() == DialogResult.OK)
            {
                selectionSet.FilterTags = form.Tags;
                selectionSet.rules = form.rules;
                // Filtering counts as active when any tag or rule is set, which turns the label
                // blue.
                GlobalObject.ApplyFilter = selectionSet.FilterTags.Count > 0 || selectionSet.rules.Count > 0;
                if (GlobalObject.ApplyFilter)
                {
                    label.BackColor = System.Drawing.Color.Blue;
                    label.Text = "⏬";
                }
                else
                {
                    label.BackColor = System.Drawing.Color.Green;
                    label.Text = "🔽";
                }
                RefreshListBox();
            }
            
        }

        private void PropertyForm_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        /// <summary>
        /// Clears Selected on the map's current selection. It then selects every object now listed
        /// in the box and passes the new selection to SetObjs to refresh the grid and list.
        /// </summary>
        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var map = GlobalObject.map;
            map.selectedObjs.ForEach(o => o.Selected = false);
            map.selectedObjs.Clear();
            selectionSet.CurrentSelectedObjects.ForEach(o => { o.Selected = true; map.selectedObjs.Add(o); });
            SetObjs(map.selectedObjs);
            map.SetMapInvalidate();
        }

        private void listBox1_MouseDown(object sender, MouseEventArgs e)
        {

        }
    }

    #region "选择设置类"
    /// <summary>
    /// Filter settings plus the source lists and the last filtered result, shared by PropertyForm's
    /// list box and its handlers.
    /// </summary>
    public class SelectionSet
    {
        public string Name;
        /// <summary>
        /// The source is the network's objects when OnlyViewSelected is false and net is set;
        /// otherwise it is selectedObjects. The type filter needs an exact runtime type match from
        /// GetObjType, so subclasses are left out. The ID filter is a case-sensitive substring
        /// test, so "P1" matches "P1" and "P10". Each filter tag and each rule must pass, so they
        /// combine as AND. The result is stored in CurrentSelectedObjects and its IDs are returned
        /// in the same order.
        /// </summary>
        public List<string> View
        {
            get
            {
                List<IBaseViewModel> allObj;
                if (!OnlyViewSelected && net != null)
                {
                    allObj = net.MapObjects;
                }
                else
                {
                    allObj = selectedObjects;
                }
                List<IBaseViewModel> objs;
                if (filterType == MapViewEnum.MapObjectType.NONE)
                {
                    // With no type filter, objs is the source list itself; if no later filter
                    // runs, CurrentSelectedObjects points to that same list.
                    objs = allObj;
                }
                else
                {
                    objs = allObj.Where(obj => obj.GetType() == filterType.GetObjType())?.ToList();
                }
                if (FilterString != null && FilterString != "")
                {
                    objs = objs?.FindAll(o => o.ID.IndexOf(FilterString) >= 0);
                }
                if (FilterTags.Count > 0)
                {
                    foreach (var tag in FilterTags)
                    {
                        objs = objs?.Where(obj => obj.Tags.Contains(tag)).ToList();
                    }
                }
                if (rules.Count > 0)
                {
                    foreach (var rule in rules)
                    {
                        objs = objs?.Where(obj => rule(obj)).ToList();
                    }
                }
                CurrentSelectedObjects = objs;
                return objs.Select(o => o.ID).ToList();
            }
        }

        /// <summary>
        /// NONE disables the type filter in View.
        /// </summary>
        public MapViewEnum.MapObjectType filterType = MapViewEnum.MapObjectType.NONE;
        public string FilterString { get; set; } = "";
        public TagList FilterTags { get; set; } = new TagList();
        public List<Func<IBaseViewModel, bool>> rules = new List<Func<IBaseViewModel, bool>>();
        public List<MapViewEnum.MapObjectType> FilterTypes = new List<MapViewEnum.MapObjectType>();
        public MapViewNetWork? net { get; set; } = null;
        public bool OnlyViewSelected { get; set; } = true;
        /// <summary>
        /// Set by SetObjs to a copy of the caller's selection.
        /// </summary>
        public List<IBaseViewModel>? selectedObjects = new List<IBaseViewModel>();
        /// <summary>
        /// Written by each read of View; list box indices refer to positions in this list.
        /// </summary>
        public List<IBaseViewModel>? CurrentSelectedObjects = new List<IBaseViewModel>();
    }
    #endregion
}
