/*
 * Edits colour grading schemes (Colour objects), each holding a list of ColourItem ranges and
 * tagged with a ColourType. comboBox3 picks the type, comboBox1 shows the schemes of that type,
 * and FloorsListBox shows the items of the chosen scheme. Every list edit goes through the floors
 * property, so it changes the selected scheme inside the caller's Colours list directly. Delete,
 * paste, save and clear push a deep copy of all schemes onto undoStack before they change
 * anything, and then empty redoStack. Quick generation builds items from a min, a max, a count and
 * two colours. Apply marks one scheme as chosen, sets the map's colour combo, saves the template
 * list and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Hydro.MapView;
using Hydro.CommonBase;

using System.Drawing;
using System.ComponentModel;
using Hydro.MapUI.WindowsForm;

namespace Hydro.MapUI
{
    public class Form_Colour : Form
    {
        /// <summary>
        /// Each entry is a deep copy of the Colours list taken just before a change, so it holds
        /// the schemes as they were, not the same Colour objects.
        /// </summary>
        private Stack<List<Colour>> undoStack;
        /// <summary>
        /// Each entry is a deep copy of Colours taken just before an undo. Delete, paste, save and
        /// clear empty it, so redo never replays a state onto a list that has changed since.
        /// </summary>
        private Stack<List<Colour>> redoStack;

        /// <summary>
        /// Supplies the network whose min and max values btn_readNetData_Click reads for the
        /// selected scheme's type.
        /// </summary>
        public Template Template { get; private set; }
        /// <summary>
        /// Null when comboBox1 is empty. UpdateColourList fills comboBox1 only with schemes of
        /// Current_ColourType and selects the first one whenever there is any.
        /// </summary>
        private Colour CurrenColour
        {
            get
            {
                return (comboBox1.SelectedItem as Colour);
            }
        }

        /// <summary>
        /// Reads the items of the scheme selected in comboBox1, or null when none is selected. The
        /// setter writes to the selected scheme, if any, and first adds a LINK scheme if the list
        /// is empty.
        /// </summary>
        private List<ColourItem> floors
        {
            get
            {
                return CurrenColour?.Items;
            }
            set
            {
                if (Colours.Count == 0)
                    Colours.Add(new Colour(ColourType.LINK));

                if (CurrenColour != null)
                    CurrenColour.Items = value;
            }
        }
        private MapViewer map;


        /// <summary>
        /// The constructor replaces this list with the caller's list, so every edit here shows up
        /// in the caller's list without any copy back.
        /// </summary>
        private List<Colour> Colours = new List<Colour>();


        /// <summary>
        /// Set by CopyFloorButton_Click and kept until the next copy. Each paste adds a new
        /// ColourItem built from it, so one copy can be pasted several times.
        /// </summary>
        private ColourItem copiedFloor;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Colours keeps the caller's list object itself, not a copy of it.
        /// </summary>
        public Form_Colour(List<Colour> colours, Template template)
        {
            InitializeComponent();

            Template = template;

            Colours = colours;


            undoStack = new Stack<List<Colour>>();
            redoStack = new Stack<List<Colour>>();
        }

        /// <summary>
        /// Setting comboBox3's index from -1 to 0 raises comboBox3_SelectedIndexChanged, which
        /// already fills both lists. The explicit refresh calls after it do the same work a second
        /// time.
        /// </summary>
        private void Form_EditFloors_Load(object sender, EventArgs e)
        {
            int idx = 0;
            // Enum.GetValues returns values in order of their underlying value, and the first one
            // is skipped. For example, values A, B and C put only B and C into the type combo.
            foreach (ColourType item in Enum.GetValues(typeof(ColourType)))
            {
                if (idx != 0)
                    comboBox3.Items.Add(item);
                idx++;
            }

            comboBox3.Refresh();
            comboBox3.SelectedIndex = 0;




            // Fills the shared map only when no form has set it yet, so an existing map is kept.
            if (GlobalObject.map == null)
            {
                GlobalObject.map = map;
            }


            UpdateColourList();
            UpdateColourItemList();


            // floors is null when the current type has no scheme. The setter then only adds a LINK
            // scheme when there are no schemes at all.
            if (floors == null)
            {
                floors = new List<ColourItem>();
            }
        }

        /// <summary>
        /// Setting SelectedItem raises FloorsListBox_SelectedIndexChanged, which loads the new item
        /// into the editor fields.
        /// </summary>
        private void AddFloorButton_Click(object sender, EventArgs e)
        {
            if (CurrenColour == null)
                return;
            var newFloor = new ColourItem();

            floors.Add(newFloor);


            UpdateColourItemList();

            FloorsListBox.SelectedItem = newFloor;
        }

        private void DeleteFloorButton_Click(object sender, EventArgs e)
        {
            if (FloorsListBox.SelectedIndex != -1)
            {
                // The list-box index can address floors directly because UpdateColourItemList adds
                // the items in their list order.
                int selectedIndex = FloorsListBox.SelectedIndex;

                // 撤销操作，必须在删除前进行
                Record();

                floors.RemoveAt(selectedIndex);

                // 清空重做栈 不然就有问题！
                redoStack.Clear();



                UpdateColourItemList();
            }
        }
        /// <summary>
        /// Selecting index 0 raises comboBox1_SelectedIndexChanged, which refreshes the item list
        /// and the quick-generation fields for that scheme.
        /// </summary>
        private void UpdateColourList()
        {
            comboBox1.Items.Clear();
            foreach (var colour in this.Colours.FindAll(cl => cl.Type == Current_ColourType))
            {
                comboBox1.Items.Add(colour);
            }

            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
        }
        /// <summary>
        /// The list box holds the same ColourItem objects as floors, in the same order. Clearing it
        /// also resets its selection to -1.
        /// </summary>
        private void UpdateColourItemList()
        {
            FloorsListBox.Items.Clear();

            if (floors != null)
                FloorsListBox.Items.AddRange(floors.ToArray());
        }

        private void UndoButton_Click(object sender, EventArgs e)
        {
            if (undoStack.Count > 0)
            {
                // The current state goes onto the redo stack and the state before the last change
                // is copied back into the same list.
                redoStack.Push(Copy.DeepCopy(Colours));
                Restore(undoStack.Pop());

                // Restore has already rebuilt comboBox1, so the first scheme of the current type
                // is selected again, whichever scheme was showing before the undo.
                UpdateColourItemList();
            }
        }

        private void RedoButton_Click(object sender, EventArgs e)
        {
            if (redoStack.Count > 0)
            {
                // The mirror of undo: the current state goes onto undoStack before the redone
                // state is copied back in.
                undoStack.Push(Copy.DeepCopy(Colours));
                Restore(redoStack.Pop());

                UpdateColourItemList();
            }
        }

        /// <summary>
        /// Called just before a change: the state to undo to is a deep copy of the schemes as they
        /// are now.
        /// </summary>
        private void Record()
        {
            undoStack.Push(Copy.DeepCopy(Colours));
        }
        /// <summary>
        /// Clears and refills the list in place so the caller's list object stays the one being
        /// edited. comboBox1 is rebuilt because it still holds the Colour objects that were just
        /// removed.
        /// </summary>
        private void Restore(List<Colour> state)
        {
            Colours.Clear();
            Colours.AddRange(state);
            UpdateColourList();
        }

        private void CopyFloorButton_Click(object sender, EventArgs e)
        {
            if (FloorsListBox.SelectedIndex != -1)
            {
                int selectedIndex = FloorsListBox.SelectedIndex;

                // The current scheme's items are still in the list box, so the selected index
                // matches floors.
                copiedFloor = new ColourItem(floors[selectedIndex]);
            }
        }

        private void PasteFloorButton_Click(object sender, EventArgs e)
        {
            if (copiedFloor != null && CurrenColour != null)
            {
                // 撤销操作
                Record();

                floors.Add(new ColourItem(copiedFloor));

                // 清空重做栈
                redoStack.Clear();


                UpdateColourItemList();
            }
        }

        /// <summary>
        /// lockEditing(true) unlocks the range and colour fields and disables the list, so the item
        /// being edited can't change while the fields are open.
        /// </summary>
        private void EditFloorButton_Click(object sender, EventArgs e)
        {
            if (FloorsListBox.SelectedIndex != -1)
            {
                lockEditing(true);
                int selectedIndex = FloorsListBox.SelectedIndex;

                ColourItem selectedFloor = floors[selectedIndex];

                EditProperties(selectedFloor);
            }
        }

        /// <summary>
        /// With true, Save and Cancel are enabled, the range and colour fields become writable, and
        /// the edit button and list are disabled. With false, all of these are reversed.
        /// </summary>
        private void lockEditing(bool state = true)
        {
            simpleButton4.Enabled = !state;
            FloorsListBox.Enabled = !state;
            SaveButton.Enabled = state;
            CancelButton.Enabled = state;

            tb_Range1.ReadOnly = !state;
            colorPickEdit1.ReadOnly = !state;
        }

        private void FloorsListBox_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Range values are shown with three decimals, for example 2.5 becomes "2.500". Enabled
        /// states are left alone, so Save stays disabled until lockEditing(true) is called.
        /// </summary>
        private void EditProperties(ColourItem floor)
        {
            this.tb_Range1.Text = floor.DRange.Min.ToString("0.000");
            this.tb_Range2.Text = floor.DRange.Max.ToString("0.000");
            this.colorPickEdit1.Color = floor.value;


            SaveButton.Visible = true;
            CancelButton.Visible = true;
        }

        /// <summary>
        /// Only the colour in colorPickEdit1 is written back to the item. The range text boxes are
        /// not read here.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            int index = FloorsListBox.SelectedIndex;
            // The index is checked against floors because the list box may show a different
            // scheme's items after an undo or a scheme change.
            if (index != -1 && index < floors.Count)
            {
                ColourItem floor = floors[index];

                // 撤销操作，必须在修改前进行
                Record();

                floor.value = colorPickEdit1.Color;

                // Rebuilding the list box shows the new colour but clears the selection.
                // ClearProperties and the unlock that follow match that empty selection.
                UpdateColourItemList();

                ClearProperties();

                // 清空重做栈 不然就有问题！
                redoStack.Clear();


                lockEditing(false);
            }
        }

        /// <summary>
        /// After OK, the chosen template id goes into the colour field's text and the template is
        /// passed to map.
        /// </summary>
        private void SelectImageButton_Click(object sender, EventArgs e)
        {
            int index = FloorsListBox.SelectedIndex;
            if (index != -1 && index < floors.Count)
            {
                模板管理 selector = new 模板管理(true);
                if (selector.ShowDialog() == DialogResult.OK)
                {
                    colorPickEdit1.Text = selector.TemplateID;
                    map.SetData(TemplateList.GetTemplate(selector.TemplateID));
                }
            }
        }

        /// <summary>
        /// The item itself is untouched, because only SaveButton_Click writes to it.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            ClearProperties();

            lockEditing(false);
        }

        /// <summary>
        /// Recording first lets undo bring back every removed item in one step.
        /// </summary>
        private void ClearFloorsButton_Click(object sender, EventArgs e)
        {
            if (CurrenColour == null)
                return;
            // 撤销操作，必须在删除前进行
            Record();

            floors.Clear();
            UpdateColourItemList();

            // 清空重做栈 不然就有问题！
            redoStack.Clear();
        }

        /// <summary>
        /// Only the range minimum and the colour text are cleared. The range maximum keeps its last
        /// text.
        /// </summary>
        private void ClearProperties()
        {
            this.tb_Range1.Text = "";
            this.colorPickEdit1.Text = "";
            this.tb_Range1.Enabled = true;
            SaveButton.Visible = false;
            CancelButton.Visible = false;
        }

        private void 退出XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// With no scheme selected, this first runs the add-scheme dialog. It goes on only if that
        /// dialog left a scheme selected, which is the new one when the type had no schemes before.
        /// </summary>
        private void GenerateFloorsButton_Click(object sender, EventArgs e)
        {
            if (CurrenColour == null)
            {
                simpleButton9_Click(new object(), new EventArgs());
                if (CurrenColour == null)
                    return;
            }

            ErrorLabel.Visible = false;

            float f1;
            float f2;
            int ColourNum = 0;
            var colr0 = colorPickEdit2.Color;
            var colr1 = colorPickEdit3.Color;

            // Min, max and count are parsed in that order. The first failure shows its message and
            // returns before the scheme is touched.
            if (!float.TryParse(tb_minFloorIndex.Text, out f1))
            {
                ErrorLabel.Text = "最小值必须是数字";
                ErrorLabel.Visible = true;
            }
            else if (!float.TryParse(tb_maxFloorIndex.Text, out f2))
            {
                ErrorLabel.Text = "最大值必须是数字";
                ErrorLabel.Visible = true;
            }
            else if (!int.TryParse(tb_ColourNum.Text, out ColourNum))
            {
                ErrorLabel.Text = "级数必须是数字";
                ErrorLabel.Visible = true;
            }
            else
            {

                // The inputs are stored on the scheme so that comboBox1_SelectedIndexChanged can
                // refill the fields with them next time.
                CurrenColour.color0 = colr0;
                CurrenColour.color1 = colr1;
                CurrenColour.maxNum = f2;
                CurrenColour.minNum = f1;
                CurrenColour.ColourCount = ColourNum;

                List<ColourItem> items = Colour.GetColourItems(f1, f2, ColourNum, colr0, colr1);

                // Generated items are added after the existing ones and do not replace them.
                // Running clear first gives a fresh set.
                floors.AddRange(items);
                UpdateColourItemList();
            }
        }

        private void SelectImageButton_Click_q(object sender, EventArgs e)
        {
            模板管理 selector = new 模板管理(true);
            if (selector.ShowDialog() == DialogResult.OK)
            {
            }
        }

        /// <summary>
        /// This only shows the item's values. The fields stay locked until the edit button is
        /// pressed.
        /// </summary>
        private void FloorsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FloorsListBox.SelectedIndex != -1)
            {
                int selectedIndex = FloorsListBox.SelectedIndex;

                ColourItem selectedFloor = floors[selectedIndex];
                EditProperties(selectedFloor);
            }
        }

        /// <summary>
        /// Proposes Type_n with the smallest n from 1 up that no scheme of any type uses. For
        /// example, with LINK_1 and LINK_2 present it suggests LINK_3.
        /// </summary>
        private void simpleButton9_Click(object sender, EventArgs e)
        {
            int index = 1;
            string Name = ($"{Current_ColourType.ToString()}_{index.ToString()}");
            while (Colours.FindAll(cl => cl.Name == Name).Count > 0)
            {
                index += 1;
                Name = ($"{Current_ColourType.ToString()}_{index.ToString()}");
            }

            InputBox inputBox = new InputBox(labelName: "输入名称", initValue: Name);

            string Result = inputBox.ShowDialog();

            // 防止不小心点击了“yes”但是什么都没输入的情况
            if (Result != null && Result.Trim() != "")
            {

                // The new scheme gets the current type and an empty item list. UpdateColourList
                // then selects the first scheme of that type.
                Colour region = new Colour(Current_ColourType, new List<ColourItem>(), Result);
                if (Colours.Find(r => r.Name == region.Name) != null)
                {
                    MessageBox.Show("名称重复[" + region.Name + "]");
                }
                else
                {
                    Colours.Add(region);
                    UpdateColourList();
                }
            }
        }

        private void simpleButton10_Click(object sender, EventArgs e)
        {
            if (message.show("", "确认删除", MessageBoxButtons.YesNo))
            {

                // With no scheme selected, List.Remove(null) finds nothing and returns false, so
                // the list stays as it was.
                Colours.Remove(CurrenColour);

                UpdateColourList();
            }
        }

        /// <summary>
        /// Converts the combo item's text back into the enum. Before the combo is filled, it falls
        /// back to LINK.
        /// </summary>
        private ColourType Current_ColourType
        {
            get
            {
                if (comboBox3.SelectedItem == null) return ColourType.LINK;
                return (ColourType)Enum.Parse(typeof(ColourType), comboBox3.SelectedItem.ToString());
            }
        }
        /// <summary>
        /// The scheme list has to be rebuilt first, because the item list reads whichever scheme
        /// comboBox1 selects.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateColourList();
            UpdateColourItemList();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item list shows the scheme now selected, or nothing when none is.
            UpdateColourItemList();

            if (CurrenColour == null)
                return;


            // Loads the scheme's last quick-generation settings, so generating again starts from
            // the values used before.
            colorPickEdit2.Color = CurrenColour.color0;
            colorPickEdit3.Color = CurrenColour.color1;
            tb_minFloorIndex.Text = CurrenColour.minNum.ToString();
            tb_maxFloorIndex.Text = CurrenColour.maxNum.ToString();
            tb_ColourNum.Text = CurrenColour.ColourCount.ToString();

        }

        private void InsertIntoNet_Click(object sender, EventArgs e)
        {

        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btn_readNetData_Click(object sender, EventArgs e)
        {
            if (CurrenColour == null)
                return;
            // minMax[0] fills the minimum field and minMax[1] the maximum field. Nothing is
            // generated until the user presses quick generate.
            var minMax = Template.network.getMinMax(CurrenColour.Type);

            tb_minFloorIndex.Text = minMax[0].ToString();
            tb_maxFloorIndex.Text = minMax[1].ToString();
        }

        private void btn_useColour_Click(object sender, EventArgs e)
        {
            // Exactly one scheme, across all types, ends up marked as chosen. With none selected,
            // nothing changes.
            if (CurrenColour == null)
                return;
            Colours.ForEach(c => c.isChoosed = false);
            CurrenColour.isChoosed = true;
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Closes without calling TemplateList.SaveToFile, but every edit is already in the
            // caller's Colours list.
            this.Close();
        }

        /// <summary>
        /// Also handles btn_defaultSettings. Node types index the node combo directly, while link
        /// types are offset by NodeTypeCount. E.g. NodeTypeCount 3 and a type value of 5 gives link
        /// index 2. The templates are saved to file before the form closes. With no scheme
        /// selected, nothing is applied and the form stays open.
        /// </summary>
        private void btn_apply_Click(object sender, EventArgs e)
        {
            if (CurrenColour == null)
                return;
            Colours.ForEach(c => c.isChoosed = false);
            CurrenColour.isChoosed = true;
            // 更新用户修改
            if (CurrenColour.isNode)
                GlobalObject.map.cb_Node_Colour.SelectedIndex = (int)CurrenColour.Type;
            else
                GlobalObject.map.cb_Link_Colour.SelectedIndex = (int)CurrenColour.Type - Colour.NodeTypeCount;


            // 保存！
            TemplateList.SaveToFile();

            this.Close();
        }

        private void btn_颜色对调_Click(object sender, EventArgs e)
        {
            // Only the two picker fields are swapped. The scheme's stored color0 and color1 change
            // only on the next generate.
            var max = colorPickEdit2.Color;
            var min = colorPickEdit3.Color;
            
            colorPickEdit2.Color = min;
            colorPickEdit3.Color = max;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Colour));
            this.FloorsListBox = new System.Windows.Forms.ListBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编辑EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.撤消UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重复RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.复制CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.粘贴PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tb_Range1 = new System.Windows.Forms.TextBox();
            this.labelControl1 = new System.Windows.Forms.Label();
            this.labelControl2 = new System.Windows.Forms.Label();
            this.labelControl3 = new System.Windows.Forms.Label();
            this.SaveButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.groupControl1 = new System.Windows.Forms.GroupBox();
            this.colorPickEdit1 = new Hydro.MapUI.WindowsForm.ColorPickerWinForm();
            this.simpleButton4 = new System.Windows.Forms.Button();
            this.tb_Range2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupControl2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.simpleButton10 = new System.Windows.Forms.Button();
            this.btn_useColour = new System.Windows.Forms.Button();
            this.simpleButton9 = new System.Windows.Forms.Button();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.simpleButton6 = new System.Windows.Forms.Button();
            this.simpleButton3 = new System.Windows.Forms.Button();
            this.simpleButton2 = new System.Windows.Forms.Button();
            this.groupControl3 = new System.Windows.Forms.GroupBox();
            this.colorPickEdit3 = new Hydro.MapUI.WindowsForm.ColorPickerWinForm();
            this.colorPickEdit2 = new Hydro.MapUI.WindowsForm.ColorPickerWinForm();
            this.labelControl7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelControl5 = new System.Windows.Forms.Label();
            this.btn_readNetData = new System.Windows.Forms.Button();
            this.btn_颜色对调 = new System.Windows.Forms.Button();
            this.simpleButton5 = new System.Windows.Forms.Button();
            this.labelControl6 = new System.Windows.Forms.Label();
            this.tb_ColourNum = new System.Windows.Forms.TextBox();
            this.labelControl4 = new System.Windows.Forms.Label();
            this.tb_maxFloorIndex = new System.Windows.Forms.TextBox();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.tb_minFloorIndex = new System.Windows.Forms.TextBox();
            this.groupControl4 = new System.Windows.Forms.GroupBox();
            this.groupControl5 = new System.Windows.Forms.GroupBox();
            this.btn_defaultSettings = new System.Windows.Forms.Button();
            this.btn_apply = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.groupControl1.SuspendLayout();
            this.groupControl2.SuspendLayout();
            this.groupControl3.SuspendLayout();
            this.groupControl5.SuspendLayout();
            this.SuspendLayout();
            // 
            // FloorsListBox
            // 
            this.FloorsListBox.FormattingEnabled = true;
            this.FloorsListBox.ItemHeight = 12;
            this.FloorsListBox.Location = new System.Drawing.Point(7, 89);
            this.FloorsListBox.Name = "FloorsListBox";
            this.FloorsListBox.Size = new System.Drawing.Size(224, 268);
            this.FloorsListBox.TabIndex = 0;
            this.FloorsListBox.Click += new System.EventHandler(this.FloorsListBox_Click);
            this.FloorsListBox.SelectedIndexChanged += new System.EventHandler(this.FloorsListBox_SelectedIndexChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件FToolStripMenuItem,
            this.编辑EToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(649, 25);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件FToolStripMenuItem
            // 
            this.文件FToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.退出XToolStripMenuItem});
            this.文件FToolStripMenuItem.Name = "文件FToolStripMenuItem";
            this.文件FToolStripMenuItem.Size = new System.Drawing.Size(58, 21);
            this.文件FToolStripMenuItem.Text = "文件(&F)";
            // 
            // 退出XToolStripMenuItem
            // 
            this.退出XToolStripMenuItem.Name = "退出XToolStripMenuItem";
            this.退出XToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.退出XToolStripMenuItem.Text = "退出(&X)";
            this.退出XToolStripMenuItem.Click += new System.EventHandler(this.退出XToolStripMenuItem_Click);
            // 
            // 编辑EToolStripMenuItem
            // 
            this.编辑EToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.撤消UToolStripMenuItem,
            this.重复RToolStripMenuItem,
            this.toolStripSeparator3,
            this.复制CToolStripMenuItem,
            this.粘贴PToolStripMenuItem});
            this.编辑EToolStripMenuItem.Name = "编辑EToolStripMenuItem";
            this.编辑EToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.编辑EToolStripMenuItem.Text = "编辑(&E)";
            // 
            // 撤消UToolStripMenuItem
            // 
            this.撤消UToolStripMenuItem.Name = "撤消UToolStripMenuItem";
            this.撤消UToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.撤消UToolStripMenuItem.Text = "撤消(&U)";
            this.撤消UToolStripMenuItem.Click += new System.EventHandler(this.UndoButton_Click);
            // 
            // 重复RToolStripMenuItem
            // 
            this.重复RToolStripMenuItem.Name = "重复RToolStripMenuItem";
            this.重复RToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.重复RToolStripMenuItem.Text = "重复(&R)";
            this.重复RToolStripMenuItem.Click += new System.EventHandler(this.RedoButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(114, 6);
            // 
            // 复制CToolStripMenuItem
            // 
            this.复制CToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("复制CToolStripMenuItem.Image")));
            this.复制CToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.复制CToolStripMenuItem.Name = "复制CToolStripMenuItem";
            this.复制CToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.复制CToolStripMenuItem.Text = "复制(&C)";
            this.复制CToolStripMenuItem.Click += new System.EventHandler(this.CopyFloorButton_Click);
            // 
            // 粘贴PToolStripMenuItem
            // 
            this.粘贴PToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("粘贴PToolStripMenuItem.Image")));
            this.粘贴PToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.粘贴PToolStripMenuItem.Name = "粘贴PToolStripMenuItem";
            this.粘贴PToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.粘贴PToolStripMenuItem.Text = "粘贴(&P)";
            this.粘贴PToolStripMenuItem.Click += new System.EventHandler(this.PasteFloorButton_Click);
            // 
            // tb_Range1
            // 
            this.tb_Range1.Location = new System.Drawing.Point(107, 26);
            this.tb_Range1.Name = "tb_Range1";
            this.tb_Range1.Size = new System.Drawing.Size(54, 21);
            this.tb_Range1.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(13, 29);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(36, 14);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "范围";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(13, 55);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 18);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "颜色";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(-80, 127);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(10, 14);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "楼层高度";
            // 
            // SaveButton
            // 
            this.SaveButton.Enabled = false;
            this.SaveButton.Location = new System.Drawing.Point(95, 104);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(74, 35);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "保存";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Enabled = false;
            this.CancelButton.Location = new System.Drawing.Point(177, 104);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(74, 35);
            this.CancelButton.TabIndex = 4;
            this.CancelButton.Text = "取消";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.colorPickEdit1);
            this.groupControl1.Controls.Add(this.CancelButton);
            this.groupControl1.Controls.Add(this.simpleButton4);
            this.groupControl1.Controls.Add(this.tb_Range2);
            this.groupControl1.Controls.Add(this.tb_Range1);
            this.groupControl1.Controls.Add(this.SaveButton);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Location = new System.Drawing.Point(242, 29);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(263, 151);
            this.groupControl1.TabIndex = 5;
            this.groupControl1.TabStop = false;
            this.groupControl1.Text = "属性编辑";
            // 
            // colorPickEdit1
            // 
            this.colorPickEdit1.BackColor = System.Drawing.SystemColors.Window;
            this.colorPickEdit1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.colorPickEdit1.Color = System.Drawing.Color.Empty;
            this.colorPickEdit1.Location = new System.Drawing.Point(107, 53);
            this.colorPickEdit1.Name = "colorPickEdit1";
            this.colorPickEdit1.ReadOnly = false;
            this.colorPickEdit1.Size = new System.Drawing.Size(144, 20);
            this.colorPickEdit1.TabIndex = 5;
            // 
            // simpleButton4
            // 
            this.simpleButton4.Location = new System.Drawing.Point(13, 104);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(74, 35);
            this.simpleButton4.TabIndex = 4;
            this.simpleButton4.Text = "编辑";
            this.simpleButton4.Click += new System.EventHandler(this.EditFloorButton_Click);
            // 
            // tb_Range2
            // 
            this.tb_Range2.Location = new System.Drawing.Point(197, 26);
            this.tb_Range2.Name = "tb_Range2";
            this.tb_Range2.Size = new System.Drawing.Size(54, 21);
            this.tb_Range2.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(174, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "-";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.label1);
            this.groupControl2.Controls.Add(this.simpleButton10);
            this.groupControl2.Controls.Add(this.btn_useColour);
            this.groupControl2.Controls.Add(this.simpleButton9);
            this.groupControl2.Controls.Add(this.comboBox3);
            this.groupControl2.Controls.Add(this.comboBox1);
            this.groupControl2.Controls.Add(this.FloorsListBox);
            this.groupControl2.Controls.Add(this.simpleButton6);
            this.groupControl2.Controls.Add(this.simpleButton3);
            this.groupControl2.Controls.Add(this.simpleButton2);
            this.groupControl2.Location = new System.Drawing.Point(0, 29);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(236, 409);
            this.groupControl2.TabIndex = 6;
            this.groupControl2.TabStop = false;
            this.groupControl2.Text = "颜色分级方案管理";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "类型";
            // 
            // simpleButton10
            // 
            this.simpleButton10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.simpleButton10.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.simpleButton10.Location = new System.Drawing.Point(180, 50);
            this.simpleButton10.Name = "simpleButton10";
            this.simpleButton10.Size = new System.Drawing.Size(21, 22);
            this.simpleButton10.TabIndex = 6;
            this.simpleButton10.Text = "删除";
            this.simpleButton10.Click += new System.EventHandler(this.simpleButton10_Click);
            // 
            // btn_useColour
            // 
            this.btn_useColour.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_useColour.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_useColour.Location = new System.Drawing.Point(207, 50);
            this.btn_useColour.Name = "btn_useColour";
            this.btn_useColour.Size = new System.Drawing.Size(20, 22);
            this.btn_useColour.TabIndex = 6;
            this.btn_useColour.Text = "√";
            this.btn_useColour.Click += new System.EventHandler(this.btn_useColour_Click);
            // 
            // simpleButton9
            // 
            this.simpleButton9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.simpleButton9.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.simpleButton9.Location = new System.Drawing.Point(155, 50);
            this.simpleButton9.Name = "simpleButton9";
            this.simpleButton9.Size = new System.Drawing.Size(19, 22);
            this.simpleButton9.TabIndex = 6;
            this.simpleButton9.Text = "添加";
            this.simpleButton9.Click += new System.EventHandler(this.simpleButton9_Click);
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(61, 23);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(169, 20);
            this.comboBox3.TabIndex = 5;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(7, 50);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(142, 20);
            this.comboBox1.TabIndex = 5;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // simpleButton6
            // 
            this.simpleButton6.Location = new System.Drawing.Point(149, 369);
            this.simpleButton6.Name = "simpleButton6";
            this.simpleButton6.Size = new System.Drawing.Size(65, 35);
            this.simpleButton6.TabIndex = 4;
            this.simpleButton6.Text = "清空";
            this.simpleButton6.Click += new System.EventHandler(this.ClearFloorsButton_Click);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Location = new System.Drawing.Point(78, 369);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(65, 35);
            this.simpleButton3.TabIndex = 4;
            this.simpleButton3.Text = "删除";
            this.simpleButton3.Click += new System.EventHandler(this.DeleteFloorButton_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(7, 370);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(65, 35);
            this.simpleButton2.TabIndex = 4;
            this.simpleButton2.Text = "新增";
            this.simpleButton2.Click += new System.EventHandler(this.AddFloorButton_Click);
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.colorPickEdit3);
            this.groupControl3.Controls.Add(this.colorPickEdit2);
            this.groupControl3.Controls.Add(this.labelControl7);
            this.groupControl3.Controls.Add(this.label3);
            this.groupControl3.Controls.Add(this.labelControl5);
            this.groupControl3.Controls.Add(this.btn_readNetData);
            this.groupControl3.Controls.Add(this.btn_颜色对调);
            this.groupControl3.Controls.Add(this.simpleButton5);
            this.groupControl3.Controls.Add(this.labelControl6);
            this.groupControl3.Controls.Add(this.tb_ColourNum);
            this.groupControl3.Controls.Add(this.labelControl4);
            this.groupControl3.Controls.Add(this.tb_maxFloorIndex);
            this.groupControl3.Controls.Add(this.ErrorLabel);
            this.groupControl3.Controls.Add(this.tb_minFloorIndex);
            this.groupControl3.Location = new System.Drawing.Point(243, 187);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(262, 251);
            this.groupControl3.TabIndex = 7;
            this.groupControl3.TabStop = false;
            this.groupControl3.Text = "快速分级";
            // 
            // colorPickEdit3
            // 
            this.colorPickEdit3.BackColor = System.Drawing.SystemColors.Window;
            this.colorPickEdit3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.colorPickEdit3.Color = System.Drawing.Color.Blue;
            this.colorPickEdit3.Location = new System.Drawing.Point(106, 138);
            this.colorPickEdit3.Name = "colorPickEdit3";
            this.colorPickEdit3.ReadOnly = false;
            this.colorPickEdit3.Size = new System.Drawing.Size(91, 20);
            this.colorPickEdit3.TabIndex = 5;
            // 
            // colorPickEdit2
            // 
            this.colorPickEdit2.BackColor = System.Drawing.SystemColors.Window;
            this.colorPickEdit2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.colorPickEdit2.Color = System.Drawing.Color.Red;
            this.colorPickEdit2.Location = new System.Drawing.Point(106, 113);
            this.colorPickEdit2.Name = "colorPickEdit2";
            this.colorPickEdit2.ReadOnly = false;
            this.colorPickEdit2.Size = new System.Drawing.Size(91, 20);
            this.colorPickEdit2.TabIndex = 5;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(12, 141);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(48, 14);
            this.labelControl7.TabIndex = 3;
            this.labelControl7.Text = "最大色";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 14);
            this.label3.TabIndex = 3;
            this.label3.Text = "级数";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(12, 60);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 14);
            this.labelControl5.TabIndex = 3;
            this.labelControl5.Text = "最大值";
            // 
            // btn_readNetData
            // 
            this.btn_readNetData.Location = new System.Drawing.Point(12, 170);
            this.btn_readNetData.Name = "btn_readNetData";
            this.btn_readNetData.Size = new System.Drawing.Size(107, 35);
            this.btn_readNetData.TabIndex = 4;
            this.btn_readNetData.Text = "读取最值";
            this.btn_readNetData.Click += new System.EventHandler(this.btn_readNetData_Click);
            // 
            // btn_颜色对调
            // 
            this.btn_颜色对调.Location = new System.Drawing.Point(206, 111);
            this.btn_颜色对调.Name = "btn_颜色对调";
            this.btn_颜色对调.Size = new System.Drawing.Size(44, 47);
            this.btn_颜色对调.TabIndex = 4;
            this.btn_颜色对调.Text = "颜色对调";
            this.btn_颜色对调.Click += new System.EventHandler(this.btn_颜色对调_Click);
            // 
            // simpleButton5
            // 
            this.simpleButton5.Location = new System.Drawing.Point(143, 170);
            this.simpleButton5.Name = "simpleButton5";
            this.simpleButton5.Size = new System.Drawing.Size(107, 35);
            this.simpleButton5.TabIndex = 4;
            this.simpleButton5.Text = "快速生成";
            this.simpleButton5.Click += new System.EventHandler(this.GenerateFloorsButton_Click);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(12, 116);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 3;
            this.labelControl6.Text = "最小色";
            // 
            // tb_ColourNum
            // 
            this.tb_ColourNum.Location = new System.Drawing.Point(106, 84);
            this.tb_ColourNum.Name = "tb_ColourNum";
            this.tb_ColourNum.Size = new System.Drawing.Size(144, 21);
            this.tb_ColourNum.TabIndex = 2;
            this.tb_ColourNum.Text = "5";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(12, 35);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "最小值";
            // 
            // tb_maxFloorIndex
            // 
            this.tb_maxFloorIndex.Location = new System.Drawing.Point(106, 57);
            this.tb_maxFloorIndex.Name = "tb_maxFloorIndex";
            this.tb_maxFloorIndex.Size = new System.Drawing.Size(144, 21);
            this.tb_maxFloorIndex.TabIndex = 2;
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Location = new System.Drawing.Point(12, 222);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(125, 14);
            this.ErrorLabel.TabIndex = 3;
            this.ErrorLabel.Text = "错误提示";
            this.ErrorLabel.Visible = false;
            // 
            // tb_minFloorIndex
            // 
            this.tb_minFloorIndex.Location = new System.Drawing.Point(106, 32);
            this.tb_minFloorIndex.Name = "tb_minFloorIndex";
            this.tb_minFloorIndex.Size = new System.Drawing.Size(144, 21);
            this.tb_minFloorIndex.TabIndex = 2;
            // 
            // groupControl4
            // 
            this.groupControl4.Location = new System.Drawing.Point(650, 29);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(309, 409);
            this.groupControl4.TabIndex = 6;
            this.groupControl4.TabStop = false;
            this.groupControl4.Text = "预览";
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.btn_defaultSettings);
            this.groupControl5.Controls.Add(this.btn_apply);
            this.groupControl5.Controls.Add(this.btn_Close);
            this.groupControl5.Controls.Add(this.labelControl3);
            this.groupControl5.Location = new System.Drawing.Point(512, 29);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(126, 409);
            this.groupControl5.TabIndex = 8;
            this.groupControl5.TabStop = false;
            this.groupControl5.Text = "功能";
            // 
            // btn_defaultSettings
            // 
            this.btn_defaultSettings.Location = new System.Drawing.Point(5, 287);
            this.btn_defaultSettings.Name = "btn_defaultSettings";
            this.btn_defaultSettings.Size = new System.Drawing.Size(116, 35);
            this.btn_defaultSettings.TabIndex = 4;
            this.btn_defaultSettings.Text = "默认设置";
            this.btn_defaultSettings.Click += new System.EventHandler(this.btn_apply_Click);
            // 
            // btn_apply
            // 
            this.btn_apply.Location = new System.Drawing.Point(6, 328);
            this.btn_apply.Name = "btn_apply";
            this.btn_apply.Size = new System.Drawing.Size(116, 35);
            this.btn_apply.TabIndex = 4;
            this.btn_apply.Text = "应用";
            this.btn_apply.Click += new System.EventHandler(this.btn_apply_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(5, 369);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(116, 35);
            this.btn_Close.TabIndex = 4;
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // Form_Colour
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(649, 450);
            this.Controls.Add(this.groupControl5);
            this.Controls.Add(this.groupControl4);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.groupControl2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Form_Colour";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "颜色分级设置";
            this.Load += new System.EventHandler(this.Form_EditFloors_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            this.groupControl5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        /// <summary>
        /// Holds the ColourItem objects of the scheme selected in comboBox1.
        /// </summary>
        private ListBox FloorsListBox;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem 文件FToolStripMenuItem;
        private ToolStripMenuItem 退出XToolStripMenuItem;
        private ToolStripMenuItem 编辑EToolStripMenuItem;
        private ToolStripMenuItem 撤消UToolStripMenuItem;
        private ToolStripMenuItem 重复RToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem 复制CToolStripMenuItem;
        private ToolStripMenuItem 粘贴PToolStripMenuItem;
        private TextBox tb_Range1;
        private Label labelControl1;
        private Label labelControl2;
        private Label labelControl3;
        private Button SaveButton;
        private Button CancelButton;
        private GroupBox groupControl1;
        private GroupBox groupControl2;
        private Button simpleButton3;
        private Button simpleButton2;
        private Button simpleButton4;
        private GroupBox groupControl3;
        private Label labelControl5;
        private Label labelControl4;
        private TextBox tb_maxFloorIndex;
        private TextBox tb_minFloorIndex;
        private Label labelControl7;
        private Label labelControl6;
        private Button simpleButton6;
        private Button simpleButton5;
        private GroupBox groupControl4;
        private Label ErrorLabel;
        private GroupBox groupControl5;
        private Button btn_Close;
        /// <summary>
        /// Lists only the schemes whose type matches comboBox3.
        /// </summary>
        private ComboBox comboBox1;
        private Button simpleButton9;
        private Button simpleButton10;
        private Label label1;
        /// <summary>
        /// Holds ColourType values; Current_ColourType parses them back from their text.
        /// </summary>
        private ComboBox comboBox3;
        private TextBox tb_Range2;
        private Label label2;
        /// <summary>
        /// Shows the colour of the item being edited, and it is the only field that
        /// SaveButton_Click writes back.
        /// </summary>
        private ColorPickerWinForm colorPickEdit1;
        private Button btn_readNetData;
        private ColorPickerWinForm colorPickEdit3;
        private ColorPickerWinForm colorPickEdit2;
        private Button btn_useColour;
        private Label label3;
        /// <summary>
        /// Starts at "5" and is parsed as the number of levels for quick generation.
        /// </summary>
        private TextBox tb_ColourNum;
        private Button btn_apply;
        private Button btn_defaultSettings;
        private Button btn_颜色对调;
    }

}
