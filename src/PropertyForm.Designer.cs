namespace Hydro.MapUI
{
    partial class PropertyForm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.全选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyGrid = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.panel_top = new System.Windows.Forms.Panel();
            this.comboBox_type = new System.Windows.Forms.ComboBox();
            this.textBox_search = new System.Windows.Forms.TextBox();
            this.checkBox_OnlyShowSelected = new System.Windows.Forms.CheckBox();
            this.label_lock = new DevExpress.XtraEditors.LabelControl();
            this.label_filter = new DevExpress.XtraEditors.LabelControl();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.panel_top.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全选ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 26);
            // 
            // 全选ToolStripMenuItem
            // 
            this.全选ToolStripMenuItem.Name = "全选ToolStripMenuItem";
            this.全选ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.全选ToolStripMenuItem.Text = "全选";
            this.全选ToolStripMenuItem.Click += new System.EventHandler(this.全选ToolStripMenuItem_Click);
            // 
            // panel_top
            // 
            this.panel_top.Controls.Add(this.comboBox_type);
            this.panel_top.Controls.Add(this.textBox_search);
            this.panel_top.Controls.Add(this.checkBox_OnlyShowSelected);
            this.panel_top.Controls.Add(this.label_lock);
            this.panel_top.Controls.Add(this.label_filter);
            this.panel_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_top.Name = "panel_top";
            this.panel_top.Size = new System.Drawing.Size(202, 50);
            // 
            // comboBox_type
            // 
            this.comboBox_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_type.Items.AddRange(new object[] {
            Hydro.MapView.MapViewEnum.MapObjectType.NONE,
            Hydro.MapView.MapViewEnum.MapObjectType.Junction,
            Hydro.MapView.MapViewEnum.MapObjectType.Reservoir,
            Hydro.MapView.MapViewEnum.MapObjectType.Tank,
            Hydro.MapView.MapViewEnum.MapObjectType.Pipe,
            Hydro.MapView.MapViewEnum.MapObjectType.Valve,
            Hydro.MapView.MapViewEnum.MapObjectType.Repeater,
            Hydro.MapView.MapViewEnum.MapObjectType.Meter,
            Hydro.MapView.MapViewEnum.MapObjectType.Pump,
            Hydro.MapView.MapViewEnum.MapObjectType.Nozzle});
            this.comboBox_type.Location = new System.Drawing.Point(2, 2);
            this.comboBox_type.Name = "comboBox_type";
            this.comboBox_type.Size = new System.Drawing.Size(90, 20);
            this.comboBox_type.TabIndex = 0;
            this.comboBox_type.SelectedIndexChanged += new System.EventHandler(this.comboBox_type_SelectedIndexChanged);
            // 
            // textBox_search
            // 
            this.textBox_search.Location = new System.Drawing.Point(96, 2);
            this.textBox_search.Name = "textBox_search";
            this.textBox_search.Size = new System.Drawing.Size(100, 21);
            this.textBox_search.TabIndex = 1;
            this.textBox_search.TextChanged += new System.EventHandler(this.textBox_search_TextChanged);
            // 
            // checkBox_OnlyShowSelected
            // 
            this.checkBox_OnlyShowSelected.Checked = true;
            this.checkBox_OnlyShowSelected.Location = new System.Drawing.Point(2, 26);
            this.checkBox_OnlyShowSelected.Name = "checkBox_OnlyShowSelected";
            this.checkBox_OnlyShowSelected.Size = new System.Drawing.Size(120, 20);
            this.checkBox_OnlyShowSelected.TabIndex = 2;
            this.checkBox_OnlyShowSelected.Text = "仅显示选中";
            this.checkBox_OnlyShowSelected.CheckedChanged += new System.EventHandler(this.checkBox_OnlyShowSelected_CheckedChanged);
            // 
            // label_lock
            // 
            this.label_lock.BackColor = System.Drawing.Color.Green;
            this.label_lock.Location = new System.Drawing.Point(126, 26);
            this.label_lock.Name = "label_lock";
            this.label_lock.Size = new System.Drawing.Size(30, 20);
            this.label_lock.TabIndex = 3;
            this.label_lock.Text = "🔓";
            this.label_lock.Click += new System.EventHandler(this.label_lock_Click);
            // 
            // label_filter
            // 
            this.label_filter.BackColor = System.Drawing.Color.Green;
            this.label_filter.Location = new System.Drawing.Point(160, 26);
            this.label_filter.Name = "label_filter";
            this.label_filter.Size = new System.Drawing.Size(30, 20);
            this.label_filter.TabIndex = 4;
            this.label_filter.Text = "🔽";
            this.label_filter.Click += new System.EventHandler(this.label_filter_Click);
            // 
            // listBox1
            // 
            this.listBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(202, 150);
            this.listBox1.TabIndex = 5;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            this.listBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDown);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.OptionsView.AllowReadOnlyRowAppearance = DevExpress.Utils.DefaultBoolean.True;
            this.propertyGrid.Size = new System.Drawing.Size(202, 466);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // PropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.panel_top);
            this.Name = "PropertyForm";
            this.Size = new System.Drawing.Size(202, 466);
            this.Load += new System.EventHandler(this.PropertyForm_Load_1);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PropertyForm_KeyDown);
            this.panel_top.ResumeLayout(false);
            this.panel_top.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panel_top;
        private System.Windows.Forms.ComboBox comboBox_type;
        private System.Windows.Forms.TextBox textBox_search;
        private System.Windows.Forms.CheckBox checkBox_OnlyShowSelected;
        private DevExpress.XtraEditors.LabelControl label_lock;
        private DevExpress.XtraEditors.LabelControl label_filter;
        private System.Windows.Forms.ListBox listBox1;
    }
}
