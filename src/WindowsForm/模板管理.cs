/*
 * A dialog listing every template in TemplateList. With select true, OK closes it and TemplateID
 * gives the chosen template's ID.
 */
using System.Linq;
using System.Windows.Forms;
using Hydro.MapView;

namespace Hydro.MapUI.WindowsForm
{
    /// <summary>模板选择：列出模板库，确定时返回所选模板的ID</summary>
    public class 模板管理 : Form
    {
        ListBox listBox = new ListBox { Dock = DockStyle.Fill };

        public 模板管理(bool select)
        {
            Text = "模板管理";
            listBox.Items.AddRange(TemplateList.Templates.Values.ToArray());
            // With select false the OK button is disabled, so the dialog only lists templates.
            var ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK, Enabled = select };
            Controls.Add(listBox);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>
        /// The ID is null when no row is selected.
        /// </summary>
        public string TemplateID { get { return (listBox.SelectedItem as Template)?.ID; } }
    }
}
