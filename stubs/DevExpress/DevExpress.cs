// Stand-in for the three DevExpress WinForms types this project uses (DevExpress is a paid
// library that can't be had here). Not DevExpress code: plain Windows Forms controls under the
// same names, with only the members the project calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A plain Label under the DevExpress name.</summary>
    public class LabelControl : Label { }
}

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridOptionsView
    {
        public DevExpress.Utils.DefaultBoolean AllowReadOnlyRowAppearance { get; set; }
    }

    /// <summary>The Windows Forms PropertyGrid with the DevExpress option and init calls.</summary>
    public class PropertyGridControl : PropertyGrid, ISupportInitialize
    {
        public PropertyGridOptionsView OptionsView { get; } = new PropertyGridOptionsView();
        public void BeginInit() { }
        public void EndInit() { }
    }
}
