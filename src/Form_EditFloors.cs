/*
 * Dialog that edits a caller-owned list of TRegion floors in place. The list box holds the same
 * objects as regions, so adding and deleting change both. Selecting an entry fills the text boxes
 * from it, and Save copies the text boxes back into the selected region.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Hydro.MapView;

namespace Hydro.MapUI
{
    /// <summary>楼层管理：增删楼层区域，编辑名称与标高范围</summary>
    public class Form_EditFloors : Form
    {
        public ListBox listBox = new ListBox { Left = 10, Top = 10, Width = 200, Height = 220 };
        public TextBox tb_Name = new TextBox { Left = 280, Top = 10, Width = 120 };
        public TextBox tb_Min = new TextBox { Left = 280, Top = 40, Width = 120 };
        public TextBox tb_Max = new TextBox { Left = 280, Top = 70, Width = 120 };
        public Button btn_Add = new Button { Text = "添加", Left = 220, Top = 110 };
        public Button btn_Delete = new Button { Text = "删除", Left = 300, Top = 110 };
        public Button btn_Save = new Button { Text = "保存", Left = 220, Top = 140 };

        public Form_EditFloors(List<TRegion> regions)
        {
            Text = "楼层管理";
            Width = 430;
            Height = 280;
            Controls.Add(listBox);
            Controls.Add(new Label { Text = "名称", Left = 220, Top = 13, Width = 55 });
            Controls.Add(new Label { Text = "最低标高", Left = 220, Top = 43, Width = 55 });
            Controls.Add(new Label { Text = "最高标高", Left = 220, Top = 73, Width = 55 });
            Controls.AddRange(new Control[] { tb_Name, tb_Min, tb_Max, btn_Add, btn_Delete, btn_Save });
            listBox.Items.AddRange(regions.ToArray());
            listBox.SelectedIndexChanged += (s, e) =>
            {
                if (!(listBox.SelectedItem is TRegion r)) return;
                tb_Name.Text = r.Name;
                tb_Min.Text = r.MinElev.ToString();
                tb_Max.Text = r.MaxElev.ToString();
            };
            btn_Add.Click += (s, e) =>
            {
                // A new floor is named from the current count plus one; for example, with two
                // regions the new one is named 3楼.
                var r = new TRegion { Name = (regions.Count + 1) + "楼" };
                regions.Add(r);
                listBox.Items.Add(r);
                // Selecting the new entry fires SelectedIndexChanged, which loads its values into
                // the text boxes.
                listBox.SelectedItem = r;
            };
            btn_Delete.Click += (s, e) =>
            {
                if (!(listBox.SelectedItem is TRegion r)) return;
                regions.Remove(r);
                listBox.Items.Remove(r);
            };
            btn_Save.Click += (s, e) =>
            {
                if (!(listBox.SelectedItem is TRegion r)) return;
                r.Name = tb_Name.Text;
                // An elevation that does not parse as a float leaves the old value in place, while
                // the name is always taken exactly as typed.
                if (float.TryParse(tb_Min.Text, out float min)) r.MinElev = min;
                if (float.TryParse(tb_Max.Text, out float max)) r.MaxElev = max;
                // Assigning the same object back to its slot makes the list box refresh the
                // entry's displayed text.
                listBox.Items[listBox.SelectedIndex] = r;
            };
        }
    }
}
