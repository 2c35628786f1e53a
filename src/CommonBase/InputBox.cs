/*
 * A small modal dialog that asks for one line of text. The constructor lays out a label, the text
 * box filled with initValue and an OK button. The hiding ShowDialog returns the text only when the
 * dialog ends with OK.
 */
using System.Windows.Forms;

namespace Hydro.CommonBase
{
    /// <summary>输入框：标签、文本框与确定按钮；ShowDialog 返回输入的文本，取消时返回 null</summary>
    public class InputBox : Form
    {
        public TextBox textBox = new TextBox { Left = 12, Top = 36, Width = 260 };

        public InputBox(string labelName, string initValue)
        {
            Text = labelName;
            Width = 300;
            Height = 140;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            textBox.Text = initValue;
            var ok = new Button { Text = "确定", Left = 197, Top = 66, DialogResult = DialogResult.OK };
            Controls.Add(new Label { Text = labelName, Left = 12, Top = 12, Width = 260 });
            Controls.Add(textBox);
            Controls.Add(ok);
            // Enter closes the dialog with OK; closing it any other way makes ShowDialog return
            // null.
            AcceptButton = ok;
        }

        public new string ShowDialog()
        {
            return base.ShowDialog() == DialogResult.OK ? textBox.Text : null;
        }
    }
}
