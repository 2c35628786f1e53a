/*
 * A 300×300 window whose public list box fills it; callers add items to listBox1 directly.
 */
using System.Windows.Forms;

namespace Hydro.MapUI.WindowsForm
{
    /// <summary>结果列表窗口</summary>
    public class ResultForm : Form
    {
        public ListBox listBox1 = new ListBox { Dock = DockStyle.Fill };

        public ResultForm()
        {
            Width = 300;
            Height = 300;
            Controls.Add(listBox1);
        }
    }
}
