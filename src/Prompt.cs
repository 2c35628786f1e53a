/*
 * Shows a small modal dialog with a caption, a label, a prefilled text box and one button that
 * closes it. It returns whatever the text box holds once the dialog closes, whether the button or
 * the window's close box was used. The static fields hold the controls of the most recent dialog.
 */
using System.Windows.Forms;

namespace Hydro.MapUI
{
    public class Prompt : Form
    {
        static TextBox textBox;
        static Button okButton;
        public static string ShowDialog(string text, string caption, string defaultTxt="")
        {
            Form prompt = new Form()
            {
                Width = 200,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = caption,
                StartPosition = FormStartPosition.CenterScreen
            };
            Label textLabel = new Label() { Left = 20, Top = 20, Text = text };
            textBox = new TextBox() { Left = 20, Top = 50, Width = 150 };
            textBox.Text = defaultTxt;
            
            okButton = new Button() { Text = "确定", Left = 75,Width=75, Top = 80};
            okButton.Click += (sender, e) => { prompt.Close(); };
            prompt.Controls.Add(textBox);
            prompt.Controls.Add(textLabel);
            prompt.Controls.Add(okButton);
            using (prompt)
            {
                prompt.ShowDialog();
                // The text is read inside the using block, before the form and its controls are
                // disposed.
                return textBox.Text;
            }
        }
    }
}
