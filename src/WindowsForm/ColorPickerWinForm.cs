/*
 * A colour swatch control: setting Color repaints its background, and a click opens a colour
 * dialog unless ReadOnly is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Hydro.MapUI.WindowsForm
{
    /// <summary>显示一个颜色的控件；点击时打开颜色对话框（只读时除外）</summary>
    public class ColorPickerWinForm : UserControl
    {
        Color color;
        public Color Color
        {
            get { return color; }
            // An empty colour shows the window background while Color still returns Empty.
            set { color = value; BackColor = value.IsEmpty ? SystemColors.Window : value; }
        }
        public bool ReadOnly { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ReadOnly) return;
            // The dialog starts at the current colour. Cancel leaves it unchanged.
            using (var dialog = new ColorDialog { Color = Color })
                if (dialog.ShowDialog() == DialogResult.OK) Color = dialog.Color;
        }
    }
}
