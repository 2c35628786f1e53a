/*
 * Dialog that lists the given tags as check boxes. After it closes with OK, Tags returns a new
 * TagList of the checked entries in list order. The rules list starts empty, and nothing in this
 * form adds to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Hydro.MapView;

namespace Hydro.MapUI
{
    /// <summary>标签过滤：勾选要保留的标签</summary>
    public class FormFilter : Form
    {
        public CheckedListBox checkedListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public FormFilter(TagList tags)
        {
            Text = "过滤";
            checkedListBox.Items.AddRange(tags.ToArray());
            var ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(checkedListBox);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>勾选的标签</summary>
        public TagList Tags
        {
            get
            {
                var tags = new TagList();
                // Items were added as strings from the TagList, so the cast to string holds.
                tags.AddRange(checkedListBox.CheckedItems.Cast<string>());
                return tags;
            }
        }
        /// <summary>其他过滤规则（本对话框不提供）</summary>
        public List<Func<IBaseViewModel, bool>> rules { get; } = new List<Func<IBaseViewModel, bool>>();
    }
}
