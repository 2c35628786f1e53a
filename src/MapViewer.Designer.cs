using Hydro.CommonBase;
using System;
using System.Windows.Forms;
namespace Hydro.MapUI
{
    public partial class MapViewer : UserControl
    {
        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapViewer));
            statusStrip1 = new StatusStrip();
            label_center = new ToolStripStatusLabel();
            toolStripStatusLabel_rotation = new ToolStripStatusLabel();
            label_zoom = new ToolStripStatusLabel();
            label_mouse = new ToolStripStatusLabel();
            toolStripStatusLabel_split1 = new ToolStripStatusLabel();
            label_ZZ = new ToolStripStatusLabel();
            toolStripStatusLabel_split2 = new ToolStripStatusLabel();
            label_file = new ToolStripStatusLabel();
            panel1 = new Panel();
            toolStrip1 = new ToolStrip();
            toolStripSplitButton2 = new ToolStripSplitButton();
            新建ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            打开文件位置ToolStripMenuItem = new ToolStripMenuItem();
            ePA中打开ToolStripMenuItem = new ToolStripMenuItem();
            旧版打开ToolStripMenuItem = new ToolStripMenuItem();
            导入jsonToolStripMenuItem = new ToolStripMenuItem();
            toolStripButton_save = new ToolStripSplitButton();
            另存为ToolStripMenuItem = new ToolStripMenuItem();
            以当前视角另存ToolStripMenuItem = new ToolStripMenuItem();
            增量保存ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            toolStripButton_普通 = new ToolStripButton();
            toolStripButton_新建节点 = new ToolStripButton();
            toolStripButton_新建管线 = new ToolStripButton();


            toolStripButton_新建立管 = new ToolStripButton();
            toolStripButton_添加水库 = new ToolStripButton();
            toolStripButton_添加水池 = new ToolStripButton();
            toolStripButton_添加水泵 = new ToolStripButton();
            toolStripButton_添加阀门 = new ToolStripButton();
            toolStripButton_添加水表 = new ToolStripButton();
            toolStripButton_重复器 = new ToolStripButton();
            buttonUndo = new ToolStripButton();
            buttonRedo = new ToolStripButton();
            toolStripButton_ClearMinor = new ToolStripButton();
            toolStripSeparator4 = new ToolStripSeparator();
            toolStripButton_刷新 = new ToolStripButton();
            btn_拓扑检查 = new ToolStripButton();
            btn_水量初分配 = new ToolStripButton();
            toolStripDropDownButton_工具 = new ToolStripDropDownButton();
            水平旋转ToolStripMenuItem = new ToolStripMenuItem();
            toolStripTextBox_水平旋转角度 = new ToolStripTextBox();
            轴旋转ToolStripMenuItem = new ToolStripMenuItem();
            轴镜像ToolStripMenuItem = new ToolStripMenuItem();
            缩放ToolStripMenuItem = new ToolStripMenuItem();
            toolStripTextBox_缩放比例 = new ToolStripTextBox();
            toolStripMenuItem_放大2倍 = new ToolStripMenuItem();
            toolStripMenuItem_缩小2倍 = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            关阀分析ToolStripMenuItem = new ToolStripMenuItem();
            关阀分析不考虑水源ToolStripMenuItem = new ToolStripMenuItem();
            连通性检查ToolStripMenuItem1 = new ToolStripMenuItem();
            下游连通性ToolStripMenuItem = new ToolStripMenuItem();
            上游连通性ToolStripMenuItem = new ToolStripMenuItem();
            标高推测ToolStripMenuItem = new ToolStripMenuItem();
            标高导出ToolStripMenuItem = new ToolStripMenuItem();
            显示水流ToolStripMenuItem = new ToolStripMenuItem();
            方向修复ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator12 = new ToolStripSeparator();
            复制ToolStripMenuItem = new ToolStripMenuItem();
            粘贴ToolStripMenuItem = new ToolStripMenuItem();
            删除ToolStripMenuItem1 = new ToolStripMenuItem();
            toolStripSeparator15 = new ToolStripSeparator();
            对齐ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator16 = new ToolStripSeparator();
            东西对齐ToolStripMenuItem = new ToolStripMenuItem();
            南北对齐ToolStripMenuItem = new ToolStripMenuItem();
            竖直对齐ToolStripMenuItem = new ToolStripMenuItem();
            自动对齐ToolStripMenuItem = new ToolStripMenuItem();
            排列ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator22 = new ToolStripSeparator();
            楼层管理ToolStripMenuItem = new ToolStripMenuItem();
            水量分配ToolStripMenuItem = new ToolStripMenuItem();
            计算局部损失ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator8 = new ToolStripSeparator();
            toolStripSplitButton1 = new ToolStripSplitButton();
            重置ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator14 = new ToolStripSeparator();
            toolStripMenuItem8 = new ToolStripMenuItem();
            toolStripMenuItem7 = new ToolStripMenuItem();
            toolStripMenuItem6 = new ToolStripMenuItem();
            toolStripMenuItem5 = new ToolStripMenuItem();
            toolStripMenuItem4 = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            ToolStripMenuItem_Floor = new ToolStripMenuItem();
            显示全部楼层ToolStripMenuItem = new ToolStripMenuItem();
            保存楼层视角ToolStripMenuItem = new ToolStripMenuItem();
            刷新楼层ToolStripMenuItem = new ToolStripMenuItem();
            toolStripComboBox_浏览模式 = new ToolStripSplitButton();
            浏览模式ToolStripMenuItem = new ToolStripMenuItem();
            编辑模式ToolStripMenuItem = new ToolStripMenuItem();
            toolStripDropDownButton1 = new ToolStripDropDownButton();
            显示节点ToolStripMenuItem = new ToolStripMenuItem();
            隐藏节点ToolStripMenuItem = new ToolStripMenuItem();
            节点大小ToolStripMenuItem = new ToolStripMenuItem();
            大ToolStripMenuItem = new ToolStripMenuItem();
            中ToolStripMenuItem = new ToolStripMenuItem();
            小ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator10 = new ToolStripSeparator();
            显示阀门ToolStripMenuItem = new ToolStripMenuItem();
            隐藏阀门ToolStripMenuItem = new ToolStripMenuItem();
            管线粗细ToolStripMenuItem = new ToolStripMenuItem();
            大ToolStripMenuItem1 = new ToolStripMenuItem();
            中ToolStripMenuItem1 = new ToolStripMenuItem();
            小ToolStripMenuItem1 = new ToolStripMenuItem();
            toolStripSeparator13 = new ToolStripSeparator();
            缩放级别ToolStripMenuItem = new ToolStripMenuItem();
            放大ToolStripMenuItem2 = new ToolStripMenuItem();
            正常ToolStripMenuItem = new ToolStripMenuItem();
            缩小ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            隐藏内容ToolStripMenuItem = new ToolStripMenuItem();
            显示所有隐藏内容ToolStripMenuItem = new ToolStripMenuItem();
            隐藏ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator17 = new ToolStripSeparator();
            添加底图ToolStripMenuItem = new ToolStripMenuItem();
            设置底图ToolStripMenuItem = new ToolStripMenuItem();
            显示隐藏底图ToolStripMenuItem = new ToolStripMenuItem();
            清除底图ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator18 = new ToolStripSeparator();
            显示状态ToolStripMenuItem = new ToolStripMenuItem();
            隐藏状态ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator19 = new ToolStripSeparator();
            显示流向ToolStripMenuItem = new ToolStripMenuItem();
            隐藏流向ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator20 = new ToolStripSeparator();
            颜色分级管理ToolStripMenuItem = new ToolStripMenuItem();
            cb_Node_Colour = new ToolStripComboBox();
            cb_Link_Colour = new ToolStripComboBox();
            tb_颜色分级设置 = new ToolStripButton();
            toolStripSeparator21 = new ToolStripSeparator();
            右键_Menu = new ContextMenuStrip(components);
            视角ToolStripMenuItem = new ToolStripMenuItem();
            默认视角ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator23 = new ToolStripSeparator();
            俯视图ToolStripMenuItem = new ToolStripMenuItem();
            正视图ToolStripMenuItem = new ToolStripMenuItem();
            重置视角ToolStripMenuItem = new ToolStripMenuItem();
            对齐ToolStripMenuItem1 = new ToolStripMenuItem();
            东西对齐ToolStripMenuItem1 = new ToolStripMenuItem();
            南北对齐ToolStripMenuItem1 = new ToolStripMenuItem();
            竖直对齐ToolStripMenuItem1 = new ToolStripMenuItem();
            自动对齐ToolStripMenuItem1 = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            设置长度ToolStripMenuItem = new ToolStripMenuItem();
            设为关闭ToolStripMenuItem = new ToolStripMenuItem();
            设为立管点ToolStripMenuItem = new ToolStripMenuItem();
            设为隐藏ToolStripMenuItem = new ToolStripMenuItem();
            显示ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator11 = new ToolStripSeparator();
            复制ToolStripMenuItem1 = new ToolStripMenuItem();
            粘贴ToolStripMenuItem1 = new ToolStripMenuItem();
            转换为ToolStripMenuItem = new ToolStripMenuItem();
            基本节点ToolStripMenuItem = new ToolStripMenuItem();
            用户点ToolStripMenuItem = new ToolStripMenuItem();
            水库ToolStripMenuItem = new ToolStripMenuItem();
            水池ToolStripMenuItem = new ToolStripMenuItem();
            删除ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator9 = new ToolStripSeparator();
            全选ToolStripMenuItem = new ToolStripMenuItem();
            反选ToolStripMenuItem = new ToolStripMenuItem();
            timer_draw = new System.Windows.Forms.Timer(components);
            map = new DMap();
            CubeView = new DMap();
            statusStrip1.SuspendLayout();
            panel1.SuspendLayout();
            toolStrip1.SuspendLayout();
            右键_Menu.SuspendLayout();
            SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] { label_center, toolStripStatusLabel_rotation, label_zoom, label_mouse, toolStripStatusLabel_split1, label_ZZ, toolStripStatusLabel_split2, label_file });
            statusStrip1.Location = new System.Drawing.Point(0, 578);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(1051, 22);
            statusStrip1.TabIndex = 0;
            statusStrip1.Text = "statusStrip1";
            // 
            // label_center
            // 
            label_center.Name = "label_center";
            label_center.Size = new System.Drawing.Size(73, 17);
            label_center.Text = "center：0,0";
            label_center.Click += label_center_Click;
            // 
            // toolStripStatusLabel_rotation
            // 
            toolStripStatusLabel_rotation.Name = "toolStripStatusLabel_rotation";
            toolStripStatusLabel_rotation.Size = new System.Drawing.Size(83, 17);
            toolStripStatusLabel_rotation.Text = "rotation：0,0";
            // 
            // label_zoom
            // 
            label_zoom.Name = "label_zoom";
            label_zoom.Size = new System.Drawing.Size(61, 17);
            label_zoom.Text = "Zoom：1";
            label_zoom.Click += label_zoom_Click;
            // 
            // label_mouse
            // 
            label_mouse.Name = "label_mouse";
            label_mouse.Size = new System.Drawing.Size(65, 17);
            label_mouse.Text = "X：0 Y：0";
            // 
            // toolStripStatusLabel_split1
            // 
            toolStripStatusLabel_split1.Name = "toolStripStatusLabel_split1";
            toolStripStatusLabel_split1.Size = new System.Drawing.Size(11, 17);
            toolStripStatusLabel_split1.Text = "|";
            // 
            // label_ZZ
            // 
            label_ZZ.Name = "label_ZZ";
            label_ZZ.Size = new System.Drawing.Size(71, 17);
            label_ZZ.Text = "正交模式:开";
            label_ZZ.Click += label_ZZ_Click;
            // 
            // toolStripStatusLabel_split2
            // 
            toolStripStatusLabel_split2.Name = "toolStripStatusLabel_split2";
            toolStripStatusLabel_split2.Size = new System.Drawing.Size(11, 17);
            toolStripStatusLabel_split2.Text = "|";
            // 
            // label_file
            // 
            label_file.Name = "label_file";
            label_file.Size = new System.Drawing.Size(25, 17);
            label_file.Text = "file";
            label_file.Click += label_file_Click;
            label_file.DoubleClick += label_file_DoubleClick;
            // 
            // panel1
            // 
            panel1.Controls.Add(toolStrip1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1051, 24);
            panel1.TabIndex = 7;
            // 
            // toolStrip1
            // 
            toolStrip1.Dock = DockStyle.None;
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripSplitButton2, toolStripButton_save, toolStripSeparator2, toolStripButton_普通, toolStripButton_新建节点, toolStripButton_新建管线, toolStripButton_新建立管, toolStripButton_添加水库, toolStripButton_添加水池, toolStripButton_添加水泵, toolStripButton_添加阀门, toolStripButton_添加水表, toolStripButton_重复器, buttonUndo, buttonRedo, toolStripButton_ClearMinor, toolStripSeparator4, toolStripButton_刷新, btn_拓扑检查, btn_水量初分配, toolStripDropDownButton_工具, toolStripSeparator8, toolStripSplitButton1, toolStripComboBox_浏览模式, toolStripDropDownButton1, cb_Node_Colour, cb_Link_Colour, tb_颜色分级设置, toolStripSeparator21 });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(1190, 25);
            toolStrip1.TabIndex = 6;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSplitButton2
            // 
            toolStripSplitButton2.DropDownItems.AddRange(new ToolStripItem[] { 新建ToolStripMenuItem, toolStripSeparator1, 打开文件位置ToolStripMenuItem, ePA中打开ToolStripMenuItem, 旧版打开ToolStripMenuItem, 导入jsonToolStripMenuItem });
            toolStripSplitButton2.Image = (System.Drawing.Image)resources.GetObject("toolStripSplitButton2.Image");
            toolStripSplitButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripSplitButton2.Name = "toolStripSplitButton2";
            toolStripSplitButton2.Size = new System.Drawing.Size(64, 22);
            toolStripSplitButton2.Text = "打开";
            toolStripSplitButton2.ButtonClick += new System.EventHandler(tool打开_ButtonClick);
            // 
            // 新建ToolStripMenuItem
            // 
            新建ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("新建ToolStripMenuItem.Image");
            新建ToolStripMenuItem.Name = "新建ToolStripMenuItem";
            新建ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            新建ToolStripMenuItem.Text = "新建";
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // 打开文件位置ToolStripMenuItem
            // 
            打开文件位置ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("打开文件位置ToolStripMenuItem.Image");
            打开文件位置ToolStripMenuItem.Name = "打开文件位置ToolStripMenuItem";
            打开文件位置ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            打开文件位置ToolStripMenuItem.Text = "打开文件位置";
            打开文件位置ToolStripMenuItem.Click += 打开文件位置ToolStripMenuItem_Click;
            // 
            // ePA中打开ToolStripMenuItem
            // 
            ePA中打开ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("ePA中打开ToolStripMenuItem.Image");
            ePA中打开ToolStripMenuItem.Name = "ePA中打开ToolStripMenuItem";
            ePA中打开ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            ePA中打开ToolStripMenuItem.Text = "EPA中打开";
            ePA中打开ToolStripMenuItem.Click += EPA中打开ToolStripMenuItem_Click;
            // 
            // 旧版打开ToolStripMenuItem
            // 
            旧版打开ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("旧版打开ToolStripMenuItem.Image");
            旧版打开ToolStripMenuItem.Name = "旧版打开ToolStripMenuItem";
            旧版打开ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            旧版打开ToolStripMenuItem.Text = "旧版打开";
            旧版打开ToolStripMenuItem.Visible = false;
            旧版打开ToolStripMenuItem.Click += 旧版打开ToolStripMenuItem_Click;
            // 
            // 导入jsonToolStripMenuItem
            // 
            导入jsonToolStripMenuItem.Name = "导入jsonToolStripMenuItem";
            导入jsonToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            导入jsonToolStripMenuItem.Text = "导入json";
            导入jsonToolStripMenuItem.Click += 导入jsonToolStripMenuItem_Click;
            // 
            // toolStripButton_save
            // 
            toolStripButton_save.DropDownItems.AddRange(new ToolStripItem[] { 另存为ToolStripMenuItem, 以当前视角另存ToolStripMenuItem, 增量保存ToolStripMenuItem });
            toolStripButton_save.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_save.Image");
            toolStripButton_save.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_save.Name = "toolStripButton_save";
            toolStripButton_save.Size = new System.Drawing.Size(64, 22);
            toolStripButton_save.Text = "保存";
            toolStripButton_save.ButtonClick += new System.EventHandler(toolStripButton_save_ButtonClick);
            // 
            // 另存为ToolStripMenuItem
            // 
            另存为ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("另存为ToolStripMenuItem.Image");
            另存为ToolStripMenuItem.Name = "另存为ToolStripMenuItem";
            另存为ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            另存为ToolStripMenuItem.Text = "另存为";
            另存为ToolStripMenuItem.Click += 另存为ToolStripMenuItem_Click;
            // 
            // 以当前视角另存ToolStripMenuItem
            // 
            以当前视角另存ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("以当前视角另存ToolStripMenuItem.Image");
            以当前视角另存ToolStripMenuItem.Name = "以当前视角另存ToolStripMenuItem";
            以当前视角另存ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            以当前视角另存ToolStripMenuItem.Text = "以当前视角另存";
            以当前视角另存ToolStripMenuItem.Click += 以当前视角另存ToolStripMenuItem_Click;
            // 
            // 增量保存ToolStripMenuItem
            // 
            增量保存ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("增量保存ToolStripMenuItem.Image");
            增量保存ToolStripMenuItem.Name = "增量保存ToolStripMenuItem";
            增量保存ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            增量保存ToolStripMenuItem.Text = "增量保存";
            增量保存ToolStripMenuItem.Click += 增量保存ToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_普通
            // 
            toolStripButton_普通.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_普通.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_普通.Image");
            toolStripButton_普通.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_普通.Name = "toolStripButton_普通";
            toolStripButton_普通.Size = new System.Drawing.Size(23, 22);
            toolStripButton_普通.Text = "选择工具";
            toolStripButton_普通.Click += toolStripButton_普通_Click;
            // 
            // toolStripButton_新建节点
            // 
            toolStripButton_新建节点.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_新建节点.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_新建节点.Image");
            toolStripButton_新建节点.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_新建节点.Name = "toolStripButton_新建节点";
            toolStripButton_新建节点.Size = new System.Drawing.Size(23, 22);
            toolStripButton_新建节点.Text = "添加节点";
            toolStripButton_新建节点.Click += toolStripButton_新建节点_Click;
            // 
            // toolStripButton_新建管线
            // 
            toolStripButton_新建管线.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_新建管线.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_新建管线.Image");
            toolStripButton_新建管线.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_新建管线.Name = "toolStripButton_新建管线";
            toolStripButton_新建管线.Size = new System.Drawing.Size(23, 22);
            toolStripButton_新建管线.Text = "添加管线";
            toolStripButton_新建管线.Click += toolStripButton_新建管线_Click;
            // 
            // toolStripButton_新建立管
            // 
            toolStripButton_新建立管.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_新建立管.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_新建立管.Image");
            toolStripButton_新建立管.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_新建立管.Name = "toolStripButton_新建立管";
            toolStripButton_新建立管.Size = new System.Drawing.Size(23, 22);
            toolStripButton_新建立管.Text = "添加管线";
            toolStripButton_新建立管.Click += toolStripButton_新建立管_Click;
            // 
            // toolStripButton_添加水库
            // 
            toolStripButton_添加水库.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_添加水库.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_添加水库.Image");
            toolStripButton_添加水库.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_添加水库.Name = "toolStripButton_添加水库";
            toolStripButton_添加水库.Size = new System.Drawing.Size(23, 22);
            toolStripButton_添加水库.Text = "添加水库";
            toolStripButton_添加水库.Click += toolStripButton_添加水库_Click;
            // 
            // toolStripButton_添加水池
            // 
            toolStripButton_添加水池.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_添加水池.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_添加水池.Image");
            toolStripButton_添加水池.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_添加水池.Name = "toolStripButton_添加水池";
            toolStripButton_添加水池.Size = new System.Drawing.Size(23, 22);
            toolStripButton_添加水池.Text = "添加水池";
            toolStripButton_添加水池.Click += toolStripButton_添加水池_Click;
            // 
            // toolStripButton_添加水泵
            // 
            toolStripButton_添加水泵.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_添加水泵.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_添加水泵.Image");
            toolStripButton_添加水泵.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_添加水泵.Name = "toolStripButton_添加水泵";
            toolStripButton_添加水泵.Size = new System.Drawing.Size(23, 22);
            toolStripButton_添加水泵.Text = "添加水泵";
            toolStripButton_添加水泵.Click += toolStripButton_添加水泵_Click;
            // 
            // toolStripButton_添加阀门
            // 
            toolStripButton_添加阀门.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_添加阀门.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_添加阀门.Image");
            toolStripButton_添加阀门.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_添加阀门.Name = "toolStripButton_添加阀门";
            toolStripButton_添加阀门.Size = new System.Drawing.Size(23, 22);
            toolStripButton_添加阀门.Text = "添加阀门";
            toolStripButton_添加阀门.Click += toolStripButton_添加阀门_Click;
            // 
            // toolStripButton_添加水表
            // 
            toolStripButton_添加水表.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_添加水表.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_添加水表.Image");
            toolStripButton_添加水表.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_添加水表.Name = "toolStripButton_添加水表";
            toolStripButton_添加水表.Size = new System.Drawing.Size(23, 22);
            toolStripButton_添加水表.Text = "添加水表";
            toolStripButton_添加水表.Click += toolStripButton_添加水表_Click;
            // 
            // toolStripButton_重复器
            // 
            toolStripButton_重复器.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_重复器.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_重复器.Image");
            toolStripButton_重复器.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_重复器.Name = "toolStripButton_重复器";
            toolStripButton_重复器.Size = new System.Drawing.Size(23, 22);
            toolStripButton_重复器.Text = "添加重复器";
            toolStripButton_重复器.Visible = false;
            toolStripButton_重复器.Click += toolStripButton_重复器_Click;
            // 
            // buttonUndo
            // 
            buttonUndo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonUndo.Image = (System.Drawing.Image)resources.GetObject("buttonUndo.Image");
            buttonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            buttonUndo.Name = "buttonUndo";
            buttonUndo.Size = new System.Drawing.Size(23, 22);
            buttonUndo.Text = "撤回";
            buttonUndo.Click += buttonUndo_Click;
            // 
            // buttonRedo
            // 
            buttonRedo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonRedo.Image = (System.Drawing.Image)resources.GetObject("buttonRedo.Image");
            buttonRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            buttonRedo.Name = "buttonRedo";
            buttonRedo.Size = new System.Drawing.Size(23, 22);
            buttonRedo.Text = "重做";
            buttonRedo.Click += buttonRedo_Click;
            // 
            // toolStripButton_ClearMinor
            // 
            toolStripButton_ClearMinor.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButton_ClearMinor.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_ClearMinor.Image");
            toolStripButton_ClearMinor.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_ClearMinor.Name = "toolStripButton_ClearMinor";
            toolStripButton_ClearMinor.Size = new System.Drawing.Size(23, 22);
            toolStripButton_ClearMinor.Text = "清空局部损失";
            toolStripButton_ClearMinor.Click += toolStripButton_ClearMinor_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_刷新
            // 
            toolStripButton_刷新.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_刷新.Image");
            toolStripButton_刷新.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton_刷新.Name = "toolStripButton_刷新";
            toolStripButton_刷新.Size = new System.Drawing.Size(52, 22);
            toolStripButton_刷新.Text = "计算";
            toolStripButton_刷新.Click += toolStripButton_计算_Click;
            // 
            // btn_拓扑检查
            // 
            btn_拓扑检查.Image = (System.Drawing.Image)resources.GetObject("btn_拓扑检查.Image");
            btn_拓扑检查.ImageTransparentColor = System.Drawing.Color.Magenta;
            btn_拓扑检查.Name = "btn_拓扑检查";
            btn_拓扑检查.Size = new System.Drawing.Size(76, 22);
            btn_拓扑检查.Text = "拓扑检查";
            btn_拓扑检查.Click += btn_拓扑检查_Click;
            // 
            // btn_水量初分配
            // 
            btn_水量初分配.Image = (System.Drawing.Image)resources.GetObject("btn_水量初分配.Image");
            btn_水量初分配.ImageTransparentColor = System.Drawing.Color.Magenta;
            btn_水量初分配.Name = "btn_水量初分配";
            btn_水量初分配.Size = new System.Drawing.Size(64, 22);
            btn_水量初分配.Text = "初分配";
            btn_水量初分配.Click += btn_初分配_Click;
            // 
            // toolStripDropDownButton_工具
            // 
            toolStripDropDownButton_工具.DropDownItems.AddRange(new ToolStripItem[] { 水平旋转ToolStripMenuItem, 轴旋转ToolStripMenuItem, 轴镜像ToolStripMenuItem, 缩放ToolStripMenuItem, toolStripSeparator7, 关阀分析ToolStripMenuItem, 连通性检查ToolStripMenuItem1, 下游连通性ToolStripMenuItem, 上游连通性ToolStripMenuItem, 标高推测ToolStripMenuItem, 标高导出ToolStripMenuItem, 显示水流ToolStripMenuItem, 方向修复ToolStripMenuItem, toolStripSeparator12, 复制ToolStripMenuItem, 粘贴ToolStripMenuItem, 删除ToolStripMenuItem1, toolStripSeparator15, 对齐ToolStripMenuItem, 排列ToolStripMenuItem, toolStripSeparator22, 楼层管理ToolStripMenuItem, 水量分配ToolStripMenuItem, 计算局部损失ToolStripMenuItem });
            toolStripDropDownButton_工具.Image = (System.Drawing.Image)resources.GetObject("toolStripDropDownButton_工具.Image");
            toolStripDropDownButton_工具.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripDropDownButton_工具.Name = "toolStripDropDownButton_工具";
            toolStripDropDownButton_工具.Size = new System.Drawing.Size(61, 22);
            toolStripDropDownButton_工具.Text = "工具";
            // 
            // 水平旋转ToolStripMenuItem
            // 
            水平旋转ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { toolStripTextBox_水平旋转角度 });
            水平旋转ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("水平旋转ToolStripMenuItem.Image");
            水平旋转ToolStripMenuItem.Name = "水平旋转ToolStripMenuItem";
            水平旋转ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            水平旋转ToolStripMenuItem.Text = "水平旋转";
            水平旋转ToolStripMenuItem.Click += 水平旋转ToolStripMenuItem_Click;
            // 
            // toolStripTextBox_水平旋转角度
            // 
            toolStripTextBox_水平旋转角度.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            toolStripTextBox_水平旋转角度.Name = "toolStripTextBox_水平旋转角度";
            toolStripTextBox_水平旋转角度.Size = new System.Drawing.Size(100, 23);
            toolStripTextBox_水平旋转角度.Text = "45";
            // 
            // 轴旋转ToolStripMenuItem
            // 
            轴旋转ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("轴旋转ToolStripMenuItem.Image");
            轴旋转ToolStripMenuItem.Name = "轴旋转ToolStripMenuItem";
            轴旋转ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            轴旋转ToolStripMenuItem.Text = "轴旋转";
            // 
            // 轴镜像ToolStripMenuItem
            // 
            轴镜像ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("轴镜像ToolStripMenuItem.Image");
            轴镜像ToolStripMenuItem.Name = "轴镜像ToolStripMenuItem";
            轴镜像ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            轴镜像ToolStripMenuItem.Text = "轴镜像";
            // 
            // 缩放ToolStripMenuItem
            // 
            缩放ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { toolStripTextBox_缩放比例, toolStripMenuItem_放大2倍, toolStripMenuItem_缩小2倍 });
            缩放ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("缩放ToolStripMenuItem.Image");
            缩放ToolStripMenuItem.Name = "缩放ToolStripMenuItem";
            缩放ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            缩放ToolStripMenuItem.Text = "缩放";
            缩放ToolStripMenuItem.Click += 缩放ToolStripMenuItem_Click;
            // 
            // toolStripTextBox_缩放比例
            // 
            toolStripTextBox_缩放比例.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            toolStripTextBox_缩放比例.Name = "toolStripTextBox_缩放比例";
            toolStripTextBox_缩放比例.Size = new System.Drawing.Size(100, 23);
            toolStripTextBox_缩放比例.Text = "0.5";
            // 
            // toolStripMenuItem_放大2倍
            // 
            toolStripMenuItem_放大2倍.Name = "toolStripMenuItem_放大2倍";
            toolStripMenuItem_放大2倍.Size = new System.Drawing.Size(160, 22);
            toolStripMenuItem_放大2倍.Text = "放大2倍";
            toolStripMenuItem_放大2倍.Click += 缩放ToolStripMenuItem_Click;
            // 
            // toolStripMenuItem_缩小2倍
            // 
            toolStripMenuItem_缩小2倍.Name = "toolStripMenuItem_缩小2倍";
            toolStripMenuItem_缩小2倍.Size = new System.Drawing.Size(160, 22);
            toolStripMenuItem_缩小2倍.Text = "缩小2倍";
            toolStripMenuItem_缩小2倍.Click += 缩放ToolStripMenuItem_Click;
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new System.Drawing.Size(145, 6);
            // 
            // 关阀分析ToolStripMenuItem
            // 
            关阀分析ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 关阀分析不考虑水源ToolStripMenuItem });
            关阀分析ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("关阀分析ToolStripMenuItem.Image");
            关阀分析ToolStripMenuItem.Name = "关阀分析ToolStripMenuItem";
            关阀分析ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            关阀分析ToolStripMenuItem.Text = "关阀分析";
            关阀分析ToolStripMenuItem.Click += 关阀搜索考虑水源ToolStripMenuItem_Click;
            // 
            // 关阀分析不考虑水源ToolStripMenuItem
            // 
            关阀分析不考虑水源ToolStripMenuItem.Name = "关阀分析不考虑水源ToolStripMenuItem";
            关阀分析不考虑水源ToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            关阀分析不考虑水源ToolStripMenuItem.Text = "关阀分析（不考虑水源）";
            关阀分析不考虑水源ToolStripMenuItem.Click += 关阀搜索ToolStripMenuItem_Click;
            // 
            // 连通性检查ToolStripMenuItem1
            // 
            连通性检查ToolStripMenuItem1.Image = (System.Drawing.Image)resources.GetObject("连通性检查ToolStripMenuItem1.Image");
            连通性检查ToolStripMenuItem1.Name = "连通性检查ToolStripMenuItem1";
            连通性检查ToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            连通性检查ToolStripMenuItem1.Text = "连通性检查";
            连通性检查ToolStripMenuItem1.Click += 连通性检查ToolStripMenuItem1_Click;
            // 
            // 下游连通性ToolStripMenuItem
            // 
            下游连通性ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("下游连通性ToolStripMenuItem.Image");
            下游连通性ToolStripMenuItem.Name = "下游连通性ToolStripMenuItem";
            下游连通性ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            下游连通性ToolStripMenuItem.Text = "下游连通性";
            下游连通性ToolStripMenuItem.Click += 下游连通性ToolStripMenuItem_Click;
            // 
            // 上游连通性ToolStripMenuItem
            // 
            上游连通性ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("上游连通性ToolStripMenuItem.Image");
            上游连通性ToolStripMenuItem.Name = "上游连通性ToolStripMenuItem";
            上游连通性ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            上游连通性ToolStripMenuItem.Text = "上游连通性";
            // 
            // 标高推测ToolStripMenuItem
            // 
            标高推测ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("标高推测ToolStripMenuItem.Image");
            标高推测ToolStripMenuItem.Name = "标高推测ToolStripMenuItem";
            标高推测ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            标高推测ToolStripMenuItem.Text = "标高推测";
            标高推测ToolStripMenuItem.Click += 标高推测ToolStripMenuItem_Click;
            // 
            // 标高导出ToolStripMenuItem
            // 
            标高导出ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("标高导出ToolStripMenuItem.Image");
            标高导出ToolStripMenuItem.Name = "标高导出ToolStripMenuItem";
            标高导出ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            标高导出ToolStripMenuItem.Text = "标高导出";
            标高导出ToolStripMenuItem.Click += 标高导出ToolStripMenuItem_Click;
            // 
            // 显示水流ToolStripMenuItem
            // 
            显示水流ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("显示水流ToolStripMenuItem.Image");
            显示水流ToolStripMenuItem.Name = "显示水流ToolStripMenuItem";
            显示水流ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            显示水流ToolStripMenuItem.Text = "显示水流路线";
            显示水流ToolStripMenuItem.Click += 显示水流ToolStripMenuItem_Click;
            // 
            // 方向修复ToolStripMenuItem
            // 
            方向修复ToolStripMenuItem.Name = "方向修复ToolStripMenuItem";
            方向修复ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            方向修复ToolStripMenuItem.Text = "方向修复";
            方向修复ToolStripMenuItem.Click += 方向修复ToolStripMenuItem_Click;
            // 
            // toolStripSeparator12
            // 
            toolStripSeparator12.Name = "toolStripSeparator12";
            toolStripSeparator12.Size = new System.Drawing.Size(145, 6);
            // 
            // 复制ToolStripMenuItem
            // 
            复制ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("复制ToolStripMenuItem.Image");
            复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            复制ToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
            复制ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            复制ToolStripMenuItem.Text = "复制";
            复制ToolStripMenuItem.Click += 复制ToolStripMenuItem_Click;
            // 
            // 粘贴ToolStripMenuItem
            // 
            粘贴ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("粘贴ToolStripMenuItem.Image");
            粘贴ToolStripMenuItem.Name = "粘贴ToolStripMenuItem";
            粘贴ToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+V";
            粘贴ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            粘贴ToolStripMenuItem.Text = "粘贴";
            粘贴ToolStripMenuItem.Click += 粘贴ToolStripMenuItem1_Click;
            // 
            // 删除ToolStripMenuItem1
            // 
            删除ToolStripMenuItem1.Name = "删除ToolStripMenuItem1";
            删除ToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            删除ToolStripMenuItem1.Text = "删除";
            删除ToolStripMenuItem1.Click += 删除ToolStripMenuItem_Click;
            // 
            // toolStripSeparator15
            // 
            toolStripSeparator15.Name = "toolStripSeparator15";
            toolStripSeparator15.Size = new System.Drawing.Size(145, 6);
            // 
            // 对齐ToolStripMenuItem
            // 
            对齐ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { toolStripSeparator16, 东西对齐ToolStripMenuItem, 南北对齐ToolStripMenuItem, 竖直对齐ToolStripMenuItem, 自动对齐ToolStripMenuItem });
            对齐ToolStripMenuItem.Name = "对齐ToolStripMenuItem";
            对齐ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            对齐ToolStripMenuItem.Text = "对齐";
            // 
            // toolStripSeparator16
            // 
            toolStripSeparator16.Name = "toolStripSeparator16";
            toolStripSeparator16.Size = new System.Drawing.Size(167, 6);
            // 
            // 东西对齐ToolStripMenuItem
            // 
            东西对齐ToolStripMenuItem.Name = "东西对齐ToolStripMenuItem";
            东西对齐ToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+1";
            东西对齐ToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            东西对齐ToolStripMenuItem.Text = "东西对齐";
            东西对齐ToolStripMenuItem.Click += 东西对齐ToolStripMenuItem_Click;
            // 
            // 南北对齐ToolStripMenuItem
            // 
            南北对齐ToolStripMenuItem.Name = "南北对齐ToolStripMenuItem";
            南北对齐ToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+~";
            南北对齐ToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            南北对齐ToolStripMenuItem.Text = "南北对齐";
            南北对齐ToolStripMenuItem.Click += 南北对齐ToolStripMenuItem_Click;
            // 
            // 竖直对齐ToolStripMenuItem
            // 
            竖直对齐ToolStripMenuItem.Name = "竖直对齐ToolStripMenuItem";
            竖直对齐ToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+2";
            竖直对齐ToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            竖直对齐ToolStripMenuItem.Text = "竖直对齐";
            竖直对齐ToolStripMenuItem.Click += 竖直对齐ToolStripMenuItem_Click;
            // 
            // 自动对齐ToolStripMenuItem
            // 
            自动对齐ToolStripMenuItem.Name = "自动对齐ToolStripMenuItem";
            自动对齐ToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+3";
            自动对齐ToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            自动对齐ToolStripMenuItem.Text = "自动对齐";
            自动对齐ToolStripMenuItem.Click += 自动对齐ToolStripMenuItem_Click;
            // 
            // 排列ToolStripMenuItem
            // 
            排列ToolStripMenuItem.Name = "排列ToolStripMenuItem";
            排列ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            排列ToolStripMenuItem.Text = "排列";
            // 
            // toolStripSeparator22
            // 
            toolStripSeparator22.Name = "toolStripSeparator22";
            toolStripSeparator22.Size = new System.Drawing.Size(145, 6);
            // 
            // 楼层管理ToolStripMenuItem
            // 
            楼层管理ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("楼层管理ToolStripMenuItem.Image");
            楼层管理ToolStripMenuItem.Name = "楼层管理ToolStripMenuItem";
            楼层管理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            楼层管理ToolStripMenuItem.Text = "楼层管理";
            楼层管理ToolStripMenuItem.Click += 楼层管理ToolStripMenuItem_Click;
            // 
            // 水量分配ToolStripMenuItem
            // 
            水量分配ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("水量分配ToolStripMenuItem.Image");
            水量分配ToolStripMenuItem.Name = "水量分配ToolStripMenuItem";
            水量分配ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            水量分配ToolStripMenuItem.Text = "水量分配";
            // 
            // 计算局部损失ToolStripMenuItem
            // 
            计算局部损失ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("计算局部损失ToolStripMenuItem.Image");
            计算局部损失ToolStripMenuItem.Name = "计算局部损失ToolStripMenuItem";
            计算局部损失ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            计算局部损失ToolStripMenuItem.Text = "计算局部损失";
            计算局部损失ToolStripMenuItem.Click += toolStripButton_CalcMiniLoss_Click;
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSplitButton1
            // 
            toolStripSplitButton1.DropDownItems.AddRange(new ToolStripItem[] { 重置ToolStripMenuItem, toolStripSeparator14, toolStripMenuItem8, toolStripMenuItem7, toolStripMenuItem6, toolStripMenuItem5, toolStripMenuItem4, toolStripMenuItem3, toolStripMenuItem2, toolStripSeparator3, ToolStripMenuItem_Floor, 显示全部楼层ToolStripMenuItem, 保存楼层视角ToolStripMenuItem, 刷新楼层ToolStripMenuItem });
            toolStripSplitButton1.Image = (System.Drawing.Image)resources.GetObject("toolStripSplitButton1.Image");
            toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripSplitButton1.Name = "toolStripSplitButton1";
            toolStripSplitButton1.Size = new System.Drawing.Size(64, 22);
            toolStripSplitButton1.Text = "视角";
            toolStripSplitButton1.ButtonClick += tool视角_ButtonClick;
            // 
            // 重置ToolStripMenuItem
            // 
            重置ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("重置ToolStripMenuItem.Image");
            重置ToolStripMenuItem.Name = "重置ToolStripMenuItem";
            重置ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            重置ToolStripMenuItem.Text = "重置";
            重置ToolStripMenuItem.Click += 重置视角ToolStripMenuItem_Click;
            // 
            // toolStripSeparator14
            // 
            toolStripSeparator14.Name = "toolStripSeparator14";
            toolStripSeparator14.Size = new System.Drawing.Size(145, 6);
            // 
            // toolStripMenuItem8
            // 
            toolStripMenuItem8.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem8.Image");
            toolStripMenuItem8.Name = "toolStripMenuItem8";
            toolStripMenuItem8.Size = new System.Drawing.Size(148, 22);
            toolStripMenuItem8.Text = "90";
            toolStripMenuItem8.Click += tool设置俯视角度_Click;
            // 
            // toolStripMenuItem7
            // 
            toolStripMenuItem7.Name = "toolStripMenuItem7";
            toolStripMenuItem7.Size = new System.Drawing.Size(148, 22);
            toolStripMenuItem7.Text = "75";
            toolStripMenuItem7.Click += tool设置俯视角度_Click;
            // 
            // toolStripMenuItem6
            // 
            toolStripMenuItem6.Name = "toolStripMenuItem6";
            toolStripMenuItem6.Size = new System.Drawing.Size(148, 22);
            toolStripMenuItem6.Text = "60";
            toolStripMenuItem6.Click += tool设置俯视角度_Click;
            // 
            // toolStripMenuItem5
            // 
            toolStripMenuItem5.Name = "toolStripMenuItem5";
            toolStripMenuItem5.Size = new System.Drawing.Size(148, 22);
            toolStripMenuItem5.Text = "45";
            toolStripMenuItem5.Click += tool设置俯视角度_Click;
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new System.Drawing.Size(148, 22);
            toolStripMenuItem4.Text = "30";
            toolStripMenuItem4.Click += tool设置俯视角度_Click;
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new System.Drawing.Size(148, 22);
            toolStripMenuItem3.Text = "15";
            toolStripMenuItem3.Click += tool设置俯视角度_Click;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem2.Image");
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(148, 22);
            toolStripMenuItem2.Text = "0";
            toolStripMenuItem2.Click += tool设置俯视角度_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(145, 6);
            // 
            // ToolStripMenuItem_Floor
            // 
            ToolStripMenuItem_Floor.Name = "ToolStripMenuItem_Floor";
            ToolStripMenuItem_Floor.Size = new System.Drawing.Size(148, 22);
            ToolStripMenuItem_Floor.Text = "楼层";
            // 
            // 显示全部楼层ToolStripMenuItem
            // 
            显示全部楼层ToolStripMenuItem.Name = "显示全部楼层ToolStripMenuItem";
            显示全部楼层ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            显示全部楼层ToolStripMenuItem.Text = "显示全部楼层";
            显示全部楼层ToolStripMenuItem.Click += 显示全部楼层ToolStripMenuItem_Click;
            // 
            // 保存楼层视角ToolStripMenuItem
            // 
            保存楼层视角ToolStripMenuItem.Name = "保存楼层视角ToolStripMenuItem";
            保存楼层视角ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            保存楼层视角ToolStripMenuItem.Text = "保存楼层视角";
            保存楼层视角ToolStripMenuItem.Click += 保存楼层视角ToolStripMenuItem_Click;
            // 
            // 刷新楼层ToolStripMenuItem
            // 
            刷新楼层ToolStripMenuItem.Name = "刷新楼层ToolStripMenuItem";
            刷新楼层ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            刷新楼层ToolStripMenuItem.Text = "刷新楼层";
            刷新楼层ToolStripMenuItem.Click += 刷新楼层ToolStripMenuItem_Click;
            // 
            // toolStripComboBox_浏览模式
            // 
            toolStripComboBox_浏览模式.DropDownItems.AddRange(new ToolStripItem[] { 浏览模式ToolStripMenuItem, 编辑模式ToolStripMenuItem });
            toolStripComboBox_浏览模式.Image = (System.Drawing.Image)resources.GetObject("toolStripComboBox_浏览模式.Image");
            toolStripComboBox_浏览模式.Name = "toolStripComboBox_浏览模式";
            toolStripComboBox_浏览模式.Size = new System.Drawing.Size(88, 22);
            toolStripComboBox_浏览模式.Text = "编辑模式";
            toolStripComboBox_浏览模式.ButtonClick += new System.EventHandler(toolStripComboBox_expandRepeater_ButtonClick);
            // 
            // 浏览模式ToolStripMenuItem
            // 
            浏览模式ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("浏览模式ToolStripMenuItem.Image");
            浏览模式ToolStripMenuItem.Name = "浏览模式ToolStripMenuItem";
            浏览模式ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            浏览模式ToolStripMenuItem.Text = "浏览模式";
            浏览模式ToolStripMenuItem.Click += 浏览模式ToolStripMenuItem_Click;
            // 
            // 编辑模式ToolStripMenuItem
            // 
            编辑模式ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("编辑模式ToolStripMenuItem.Image");
            编辑模式ToolStripMenuItem.Name = "编辑模式ToolStripMenuItem";
            编辑模式ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            编辑模式ToolStripMenuItem.Text = "编辑模式";
            编辑模式ToolStripMenuItem.Click += 浏览模式ToolStripMenuItem_Click;
            // 
            // toolStripDropDownButton1
            // 
            toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { 显示节点ToolStripMenuItem, 隐藏节点ToolStripMenuItem, 节点大小ToolStripMenuItem, toolStripSeparator10, 显示阀门ToolStripMenuItem, 隐藏阀门ToolStripMenuItem, 管线粗细ToolStripMenuItem, toolStripSeparator13, 缩放级别ToolStripMenuItem, toolStripSeparator5, 隐藏内容ToolStripMenuItem, toolStripSeparator17, 添加底图ToolStripMenuItem, 设置底图ToolStripMenuItem, 显示隐藏底图ToolStripMenuItem, 清除底图ToolStripMenuItem, toolStripSeparator18, 显示状态ToolStripMenuItem, 隐藏状态ToolStripMenuItem, toolStripSeparator19, 显示流向ToolStripMenuItem, 隐藏流向ToolStripMenuItem, toolStripSeparator20, 颜色分级管理ToolStripMenuItem });
            toolStripDropDownButton1.Image = (System.Drawing.Image)resources.GetObject("toolStripDropDownButton1.Image");
            toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            toolStripDropDownButton1.Size = new System.Drawing.Size(85, 22);
            toolStripDropDownButton1.Text = "显示选项";
            // 
            // 显示节点ToolStripMenuItem
            // 
            显示节点ToolStripMenuItem.Name = "显示节点ToolStripMenuItem";
            显示节点ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            显示节点ToolStripMenuItem.Text = "显示节点";
            显示节点ToolStripMenuItem.Click += 显示节点ToolStripMenuItem_Click;
            // 
            // 隐藏节点ToolStripMenuItem
            // 
            隐藏节点ToolStripMenuItem.Name = "隐藏节点ToolStripMenuItem";
            隐藏节点ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            隐藏节点ToolStripMenuItem.Text = "隐藏节点";
            隐藏节点ToolStripMenuItem.Click += 隐藏节点ToolStripMenuItem_Click;
            // 
            // 节点大小ToolStripMenuItem
            // 
            节点大小ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 大ToolStripMenuItem, 中ToolStripMenuItem, 小ToolStripMenuItem });
            节点大小ToolStripMenuItem.Name = "节点大小ToolStripMenuItem";
            节点大小ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            节点大小ToolStripMenuItem.Text = "节点大小";
            // 
            // 大ToolStripMenuItem
            // 
            大ToolStripMenuItem.Name = "大ToolStripMenuItem";
            大ToolStripMenuItem.Size = new System.Drawing.Size(88, 22);
            大ToolStripMenuItem.Text = "大";
            大ToolStripMenuItem.Click += 大ToolStripMenuItem_Click;
            // 
            // 中ToolStripMenuItem
            // 
            中ToolStripMenuItem.Name = "中ToolStripMenuItem";
            中ToolStripMenuItem.Size = new System.Drawing.Size(88, 22);
            中ToolStripMenuItem.Text = "中";
            中ToolStripMenuItem.Click += 大ToolStripMenuItem_Click;
            // 
            // 小ToolStripMenuItem
            // 
            小ToolStripMenuItem.Name = "小ToolStripMenuItem";
            小ToolStripMenuItem.Size = new System.Drawing.Size(88, 22);
            小ToolStripMenuItem.Text = "小";
            小ToolStripMenuItem.Click += 大ToolStripMenuItem_Click;
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new System.Drawing.Size(150, 6);
            // 
            // 显示阀门ToolStripMenuItem
            // 
            显示阀门ToolStripMenuItem.Name = "显示阀门ToolStripMenuItem";
            显示阀门ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            显示阀门ToolStripMenuItem.Text = "显示阀门";
            显示阀门ToolStripMenuItem.Click += 显示阀门ToolStripMenuItem_Click;
            // 
            // 隐藏阀门ToolStripMenuItem
            // 
            隐藏阀门ToolStripMenuItem.Name = "隐藏阀门ToolStripMenuItem";
            隐藏阀门ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            隐藏阀门ToolStripMenuItem.Text = "隐藏阀门";
            隐藏阀门ToolStripMenuItem.Click += 隐藏阀门ToolStripMenuItem_Click;
            // 
            // 管线粗细ToolStripMenuItem
            // 
            管线粗细ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 大ToolStripMenuItem1, 中ToolStripMenuItem1, 小ToolStripMenuItem1 });
            管线粗细ToolStripMenuItem.Name = "管线粗细ToolStripMenuItem";
            管线粗细ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            管线粗细ToolStripMenuItem.Text = "管线粗细";
            // 
            // 大ToolStripMenuItem1
            // 
            大ToolStripMenuItem1.Name = "大ToolStripMenuItem1";
            大ToolStripMenuItem1.Size = new System.Drawing.Size(88, 22);
            大ToolStripMenuItem1.Text = "大";
            大ToolStripMenuItem1.Click += 大ToolStripMenuItem1_Click;
            // 
            // 中ToolStripMenuItem1
            // 
            中ToolStripMenuItem1.Name = "中ToolStripMenuItem1";
            中ToolStripMenuItem1.Size = new System.Drawing.Size(88, 22);
            中ToolStripMenuItem1.Text = "中";
            中ToolStripMenuItem1.Click += 大ToolStripMenuItem1_Click;
            // 
            // 小ToolStripMenuItem1
            // 
            小ToolStripMenuItem1.Name = "小ToolStripMenuItem1";
            小ToolStripMenuItem1.Size = new System.Drawing.Size(88, 22);
            小ToolStripMenuItem1.Text = "小";
            小ToolStripMenuItem1.Click += 大ToolStripMenuItem1_Click;
            // 
            // toolStripSeparator13
            // 
            toolStripSeparator13.Name = "toolStripSeparator13";
            toolStripSeparator13.Size = new System.Drawing.Size(150, 6);
            // 
            // 缩放级别ToolStripMenuItem
            // 
            缩放级别ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 放大ToolStripMenuItem2, 正常ToolStripMenuItem, 缩小ToolStripMenuItem });
            缩放级别ToolStripMenuItem.Name = "缩放级别ToolStripMenuItem";
            缩放级别ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            缩放级别ToolStripMenuItem.Text = "缩放级别";
            // 
            // 放大ToolStripMenuItem2
            // 
            放大ToolStripMenuItem2.Name = "放大ToolStripMenuItem2";
            放大ToolStripMenuItem2.Size = new System.Drawing.Size(100, 22);
            放大ToolStripMenuItem2.Text = "放大";
            // 
            // 正常ToolStripMenuItem
            // 
            正常ToolStripMenuItem.Name = "正常ToolStripMenuItem";
            正常ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            正常ToolStripMenuItem.Text = "正常";
            // 
            // 缩小ToolStripMenuItem
            // 
            缩小ToolStripMenuItem.Name = "缩小ToolStripMenuItem";
            缩小ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            缩小ToolStripMenuItem.Text = "缩小";
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(150, 6);
            // 
            // 隐藏内容ToolStripMenuItem
            // 
            隐藏内容ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 显示所有隐藏内容ToolStripMenuItem, 隐藏ToolStripMenuItem });
            隐藏内容ToolStripMenuItem.Name = "隐藏内容ToolStripMenuItem";
            隐藏内容ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            隐藏内容ToolStripMenuItem.Text = "隐藏内容";
            // 
            // 显示所有隐藏内容ToolStripMenuItem
            // 
            显示所有隐藏内容ToolStripMenuItem.Name = "显示所有隐藏内容ToolStripMenuItem";
            显示所有隐藏内容ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            显示所有隐藏内容ToolStripMenuItem.Text = "显示所有隐藏内容";
            显示所有隐藏内容ToolStripMenuItem.Click += 显示所有隐藏内容ToolStripMenuItem_Click;
            // 
            // 隐藏ToolStripMenuItem
            // 
            隐藏ToolStripMenuItem.Name = "隐藏ToolStripMenuItem";
            隐藏ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            隐藏ToolStripMenuItem.Text = "隐藏";
            // 
            // toolStripSeparator17
            // 
            toolStripSeparator17.Name = "toolStripSeparator17";
            toolStripSeparator17.Size = new System.Drawing.Size(150, 6);
            // 
            // 添加底图ToolStripMenuItem
            // 
            添加底图ToolStripMenuItem.Name = "添加底图ToolStripMenuItem";
            添加底图ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            添加底图ToolStripMenuItem.Text = "添加底图";
            添加底图ToolStripMenuItem.Click += 添加底图ToolStripMenuItem_Click;
            // 
            // 设置底图ToolStripMenuItem
            // 
            设置底图ToolStripMenuItem.Name = "设置底图ToolStripMenuItem";
            设置底图ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            设置底图ToolStripMenuItem.Text = "设置底图";
            设置底图ToolStripMenuItem.Click += 设置底图ToolStripMenuItem_Click;
            // 
            // 显示隐藏底图ToolStripMenuItem
            // 
            显示隐藏底图ToolStripMenuItem.Name = "显示隐藏底图ToolStripMenuItem";
            显示隐藏底图ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            显示隐藏底图ToolStripMenuItem.Text = "显示/隐藏底图";
            显示隐藏底图ToolStripMenuItem.Click += 显示隐藏底图ToolStripMenuItem_Click;
            // 
            // 清除底图ToolStripMenuItem
            // 
            清除底图ToolStripMenuItem.Name = "清除底图ToolStripMenuItem";
            清除底图ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            清除底图ToolStripMenuItem.Text = "清除底图";
            清除底图ToolStripMenuItem.Click += 清除底图ToolStripMenuItem_Click;
            // 
            // toolStripSeparator18
            // 
            toolStripSeparator18.Name = "toolStripSeparator18";
            toolStripSeparator18.Size = new System.Drawing.Size(150, 6);
            // 
            // 显示状态ToolStripMenuItem
            // 
            显示状态ToolStripMenuItem.Name = "显示状态ToolStripMenuItem";
            显示状态ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            显示状态ToolStripMenuItem.Text = "显示状态";
            显示状态ToolStripMenuItem.Click += 显示状态ToolStripMenuItem_Click;
            // 
            // 隐藏状态ToolStripMenuItem
            // 
            隐藏状态ToolStripMenuItem.Name = "隐藏状态ToolStripMenuItem";
            隐藏状态ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            隐藏状态ToolStripMenuItem.Text = "隐藏状态";
            隐藏状态ToolStripMenuItem.Click += 隐藏状态ToolStripMenuItem_Click;
            // 
            // toolStripSeparator19
            // 
            toolStripSeparator19.Name = "toolStripSeparator19";
            toolStripSeparator19.Size = new System.Drawing.Size(150, 6);
            // 
            // 显示流向ToolStripMenuItem
            // 
            显示流向ToolStripMenuItem.Name = "显示流向ToolStripMenuItem";
            显示流向ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            显示流向ToolStripMenuItem.Text = "显示流向";
            显示流向ToolStripMenuItem.Click += 显示流向ToolStripMenuItem_Click;
            // 
            // 隐藏流向ToolStripMenuItem
            // 
            隐藏流向ToolStripMenuItem.Name = "隐藏流向ToolStripMenuItem";
            隐藏流向ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            隐藏流向ToolStripMenuItem.Text = "隐藏流向";
            隐藏流向ToolStripMenuItem.Click += 隐藏流向ToolStripMenuItem_Click;
            // 
            // toolStripSeparator20
            // 
            toolStripSeparator20.Name = "toolStripSeparator20";
            toolStripSeparator20.Size = new System.Drawing.Size(150, 6);
            // 
            // 颜色分级管理ToolStripMenuItem
            // 
            颜色分级管理ToolStripMenuItem.Name = "颜色分级管理ToolStripMenuItem";
            颜色分级管理ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            颜色分级管理ToolStripMenuItem.Text = "颜色分级管理";
            颜色分级管理ToolStripMenuItem.Click += 颜色分级管理ToolStripMenuItem_Click;
            // 
            // cb_Node_Colour
            // 
            cb_Node_Colour.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_Node_Colour.DropDownWidth = 75;
            cb_Node_Colour.FlatStyle = FlatStyle.Flat;
            cb_Node_Colour.Name = "cb_Node_Colour";
            cb_Node_Colour.Size = new System.Drawing.Size(75, 25);
            cb_Node_Colour.SelectedIndexChanged += cb_Node_Colour_SelectedIndexChanged;
            // 
            // cb_Link_Colour
            // 
            cb_Link_Colour.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_Link_Colour.DropDownWidth = 75;
            cb_Link_Colour.FlatStyle = FlatStyle.Flat;
            cb_Link_Colour.Name = "cb_Link_Colour";
            cb_Link_Colour.Size = new System.Drawing.Size(75, 25);
            cb_Link_Colour.SelectedIndexChanged += cb_Link_Colour_SelectedIndexChanged;
            // 
            // tb_颜色分级设置
            // 
            tb_颜色分级设置.Image = (System.Drawing.Image)resources.GetObject("tb_颜色分级设置.Image");
            tb_颜色分级设置.ImageTransparentColor = System.Drawing.Color.Magenta;
            tb_颜色分级设置.Name = "tb_颜色分级设置";
            tb_颜色分级设置.Size = new System.Drawing.Size(52, 22);
            tb_颜色分级设置.Text = "分级";
            tb_颜色分级设置.Click += 颜色分级管理ToolStripMenuItem_Click;
            // 
            // toolStripSeparator21
            // 
            toolStripSeparator21.Name = "toolStripSeparator21";
            toolStripSeparator21.Size = new System.Drawing.Size(6, 25);
            // 
            // 右键_Menu
            // 
            右键_Menu.Items.AddRange(new ToolStripItem[] { 视角ToolStripMenuItem, 对齐ToolStripMenuItem1, toolStripSeparator6, 设置长度ToolStripMenuItem, 设为关闭ToolStripMenuItem, 设为立管点ToolStripMenuItem, 设为隐藏ToolStripMenuItem, 显示ToolStripMenuItem, toolStripSeparator11, 复制ToolStripMenuItem1, 粘贴ToolStripMenuItem1, 转换为ToolStripMenuItem, 删除ToolStripMenuItem, toolStripSeparator9, 全选ToolStripMenuItem, 反选ToolStripMenuItem });
            右键_Menu.Name = "contextMenuStrip1";
            右键_Menu.Size = new System.Drawing.Size(146, 308);
            // 
            // 视角ToolStripMenuItem
            // 
            视角ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 默认视角ToolStripMenuItem, toolStripSeparator23, 俯视图ToolStripMenuItem, 正视图ToolStripMenuItem, 重置视角ToolStripMenuItem });
            视角ToolStripMenuItem.Name = "视角ToolStripMenuItem";
            视角ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            视角ToolStripMenuItem.Text = "视角";
            // 
            // 默认视角ToolStripMenuItem
            // 
            默认视角ToolStripMenuItem.Name = "默认视角ToolStripMenuItem";
            默认视角ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            默认视角ToolStripMenuItem.Text = "默认视角";
            默认视角ToolStripMenuItem.Click += 默认视角ToolStripMenuItem_Click;
            // 
            // toolStripSeparator23
            // 
            toolStripSeparator23.Name = "toolStripSeparator23";
            toolStripSeparator23.Size = new System.Drawing.Size(121, 6);
            // 
            // 俯视图ToolStripMenuItem
            // 
            俯视图ToolStripMenuItem.Name = "俯视图ToolStripMenuItem";
            俯视图ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            俯视图ToolStripMenuItem.Text = "俯视图";
            俯视图ToolStripMenuItem.Click += 俯视图ToolStripMenuItem_Click;
            // 
            // 正视图ToolStripMenuItem
            // 
            正视图ToolStripMenuItem.Name = "正视图ToolStripMenuItem";
            正视图ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            正视图ToolStripMenuItem.Text = "正视图";
            正视图ToolStripMenuItem.Click += 正视图ToolStripMenuItem_Click;
            // 
            // 重置视角ToolStripMenuItem
            // 
            重置视角ToolStripMenuItem.Name = "重置视角ToolStripMenuItem";
            重置视角ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            重置视角ToolStripMenuItem.Text = "重置视角";
            重置视角ToolStripMenuItem.Click += 重置视角ToolStripMenuItem_Click;
            // 
            // 对齐ToolStripMenuItem1
            // 
            对齐ToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { 东西对齐ToolStripMenuItem1, 南北对齐ToolStripMenuItem1, 竖直对齐ToolStripMenuItem1, 自动对齐ToolStripMenuItem1 });
            对齐ToolStripMenuItem1.Name = "对齐ToolStripMenuItem1";
            对齐ToolStripMenuItem1.Size = new System.Drawing.Size(145, 22);
            对齐ToolStripMenuItem1.Text = "对齐";
            // 
            // 东西对齐ToolStripMenuItem1
            // 
            东西对齐ToolStripMenuItem1.Name = "东西对齐ToolStripMenuItem1";
            东西对齐ToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+~";
            东西对齐ToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            东西对齐ToolStripMenuItem1.Text = "东西对齐";
            东西对齐ToolStripMenuItem1.Click += 东西对齐ToolStripMenuItem_Click;
            // 
            // 南北对齐ToolStripMenuItem1
            // 
            南北对齐ToolStripMenuItem1.Name = "南北对齐ToolStripMenuItem1";
            南北对齐ToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+1";
            南北对齐ToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            南北对齐ToolStripMenuItem1.Text = "南北对齐";
            南北对齐ToolStripMenuItem1.Click += 南北对齐ToolStripMenuItem_Click;
            // 
            // 竖直对齐ToolStripMenuItem1
            // 
            竖直对齐ToolStripMenuItem1.Name = "竖直对齐ToolStripMenuItem1";
            竖直对齐ToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+2";
            竖直对齐ToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            竖直对齐ToolStripMenuItem1.Text = "竖直对齐";
            竖直对齐ToolStripMenuItem1.Click += 竖直对齐ToolStripMenuItem_Click;
            // 
            // 自动对齐ToolStripMenuItem1
            // 
            自动对齐ToolStripMenuItem1.Name = "自动对齐ToolStripMenuItem1";
            自动对齐ToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+3";
            自动对齐ToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            自动对齐ToolStripMenuItem1.Text = "自动对齐";
            自动对齐ToolStripMenuItem1.Click += 自动对齐ToolStripMenuItem_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(142, 6);
            // 
            // 设置长度ToolStripMenuItem
            // 
            设置长度ToolStripMenuItem.Name = "设置长度ToolStripMenuItem";
            设置长度ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            设置长度ToolStripMenuItem.Text = "设置长度";
            设置长度ToolStripMenuItem.Click += 设置长度ToolStripMenuItem_Click;
            // 
            // 设为关闭ToolStripMenuItem
            // 
            设为关闭ToolStripMenuItem.Name = "设为关闭ToolStripMenuItem";
            设为关闭ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            设为关闭ToolStripMenuItem.Text = "设为关闭";
            设为关闭ToolStripMenuItem.Click += 设为关闭ToolStripMenuItem_Click;
            // 
            // 设为立管点ToolStripMenuItem
            // 
            设为立管点ToolStripMenuItem.Name = "设为立管点ToolStripMenuItem";
            设为立管点ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            设为立管点ToolStripMenuItem.Text = "设为立管点";
            设为立管点ToolStripMenuItem.Click += 设为立管点ToolStripMenuItem_Click;
            // 
            // 设为隐藏ToolStripMenuItem
            // 
            设为隐藏ToolStripMenuItem.Name = "设为隐藏ToolStripMenuItem";
            设为隐藏ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            设为隐藏ToolStripMenuItem.Text = "设为隐藏";
            设为隐藏ToolStripMenuItem.Click += 设为隐藏ToolStripMenuItem_Click;
            // 
            // 显示ToolStripMenuItem
            // 
            显示ToolStripMenuItem.Name = "显示ToolStripMenuItem";
            显示ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            显示ToolStripMenuItem.Text = "全部显示";
            显示ToolStripMenuItem.Click += 全部显示ToolStripMenuItem_Click;
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.Name = "toolStripSeparator11";
            toolStripSeparator11.Size = new System.Drawing.Size(142, 6);
            // 
            // 复制ToolStripMenuItem1
            // 
            复制ToolStripMenuItem1.Name = "复制ToolStripMenuItem1";
            复制ToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+C";
            复制ToolStripMenuItem1.Size = new System.Drawing.Size(145, 22);
            复制ToolStripMenuItem1.Text = "复制";
            复制ToolStripMenuItem1.Click += 复制ToolStripMenuItem_Click;
            // 
            // 粘贴ToolStripMenuItem1
            // 
            粘贴ToolStripMenuItem1.Name = "粘贴ToolStripMenuItem1";
            粘贴ToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+V";
            粘贴ToolStripMenuItem1.Size = new System.Drawing.Size(145, 22);
            粘贴ToolStripMenuItem1.Text = "粘贴";
            粘贴ToolStripMenuItem1.Click += 粘贴ToolStripMenuItem1_Click;
            // 
            // 转换为ToolStripMenuItem
            // 
            转换为ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 基本节点ToolStripMenuItem, 用户点ToolStripMenuItem, 水库ToolStripMenuItem, 水池ToolStripMenuItem });
            转换为ToolStripMenuItem.Name = "转换为ToolStripMenuItem";
            转换为ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            转换为ToolStripMenuItem.Text = "转换为";
            // 
            // 基本节点ToolStripMenuItem
            // 
            基本节点ToolStripMenuItem.Name = "基本节点ToolStripMenuItem";
            基本节点ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            基本节点ToolStripMenuItem.Text = "基本节点";
            基本节点ToolStripMenuItem.Click += 转换ToolStripMenuItem_Click;
            // 
            // 用户点ToolStripMenuItem
            // 
            用户点ToolStripMenuItem.Name = "用户点ToolStripMenuItem";
            用户点ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            用户点ToolStripMenuItem.Text = "水表";
            用户点ToolStripMenuItem.Click += 转换ToolStripMenuItem_Click;
            // 
            // 水库ToolStripMenuItem
            // 
            水库ToolStripMenuItem.Name = "水库ToolStripMenuItem";
            水库ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            水库ToolStripMenuItem.Text = "水库";
            水库ToolStripMenuItem.Click += 转换ToolStripMenuItem_Click;
            // 
            // 水池ToolStripMenuItem
            // 
            水池ToolStripMenuItem.Name = "水池ToolStripMenuItem";
            水池ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            水池ToolStripMenuItem.Text = "水池";
            水池ToolStripMenuItem.Click += 转换ToolStripMenuItem_Click;
            // 
            // 删除ToolStripMenuItem
            // 
            删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            删除ToolStripMenuItem.ShortcutKeyDisplayString = "Delete";
            删除ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            删除ToolStripMenuItem.Text = "删除";
            删除ToolStripMenuItem.Click += 删除ToolStripMenuItem_Click;
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new System.Drawing.Size(142, 6);
            // 
            // 全选ToolStripMenuItem
            // 
            全选ToolStripMenuItem.Name = "全选ToolStripMenuItem";
            全选ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            全选ToolStripMenuItem.Text = "全选";
            全选ToolStripMenuItem.Click += 全选ToolStripMenuItem_Click;
            // 
            // 反选ToolStripMenuItem
            // 
            反选ToolStripMenuItem.Name = "反选ToolStripMenuItem";
            反选ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            反选ToolStripMenuItem.Text = "反选";
            反选ToolStripMenuItem.Click += 反选ToolStripMenuItem_Click;
            // 
            // timer_draw
            // 
            timer_draw.Enabled = true;
            timer_draw.Interval = 33;
            timer_draw.Tick += new EventHandler(timer_draw_Tick);
            // 
            // map
            // 
            map._newTemplate = null;
            map.Dock = DockStyle.Fill;
            map.Location = new System.Drawing.Point(0, 24);
            map.mapOption = null;
            map.Name = "map";
            map.Size = new System.Drawing.Size(1051, 554);
            map.TabIndex = 8;
            // 
            // CubeView
            // 
            CubeView._newTemplate = null;
            CubeView.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            CubeView.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            CubeView.Location = new System.Drawing.Point(927, 26);
            CubeView.mapOption = null;
            CubeView.Name = "CubeView";
            CubeView.Size = new System.Drawing.Size(120, 120);
            CubeView.TabIndex = 0;
            // 
            // MapViewer
            // 
            Controls.Add(CubeView);
            Controls.Add(map);
            Controls.Add(panel1);
            Controls.Add(statusStrip1);
            Name = "MapViewer";
            Size = new System.Drawing.Size(1051, 600);
            Load += MapViewer_Load;
            KeyDown += MapViewer_KeyDown;
            KeyPress += MapViewer_KeyPress;
            PreviewKeyDown += MapViewer_PreKeyPress;
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            右键_Menu.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private StatusStrip statusStrip1;
        private ToolStripStatusLabel label_center;
        private ToolStripStatusLabel toolStripStatusLabel_rotation;
        private ToolStripStatusLabel label_zoom;
        private ToolStripStatusLabel label_mouse;
        private ToolStripStatusLabel toolStripStatusLabel_split1;
        private ToolStripStatusLabel label_ZZ;
        private ToolStripStatusLabel toolStripStatusLabel_split2;
        private ToolStripStatusLabel label_file;
        private Panel panel1;
        private ToolStrip toolStrip1;
        private ToolStripSplitButton toolStripSplitButton2;
        private ToolStripMenuItem 新建ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 打开文件位置ToolStripMenuItem;
        private ToolStripMenuItem ePA中打开ToolStripMenuItem;
        private ToolStripMenuItem 旧版打开ToolStripMenuItem;
        private ToolStripMenuItem 导入jsonToolStripMenuItem;
        private ToolStripSplitButton toolStripButton_save;
        private ToolStripMenuItem 另存为ToolStripMenuItem;
        private ToolStripMenuItem 以当前视角另存ToolStripMenuItem;
        private ToolStripMenuItem 增量保存ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton_普通;
        private ToolStripButton toolStripButton_新建节点;
        private ToolStripButton toolStripButton_新建管线;
        private ToolStripButton toolStripButton_新建立管;
        private ToolStripButton toolStripButton_添加水库;
        private ToolStripButton toolStripButton_添加水池;
        private ToolStripButton toolStripButton_添加水泵;
        private ToolStripButton toolStripButton_添加阀门;
        private ToolStripButton toolStripButton_添加水表;
        private ToolStripButton toolStripButton_重复器;
        private ToolStripButton buttonUndo;
        private ToolStripButton buttonRedo;
        private ToolStripButton toolStripButton_ClearMinor;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton_刷新;
        private ToolStripButton btn_拓扑检查;
        private ToolStripButton btn_水量初分配;
        private ToolStripDropDownButton toolStripDropDownButton_工具;
        private ToolStripMenuItem 水平旋转ToolStripMenuItem;
        private ToolStripTextBox toolStripTextBox_水平旋转角度;
        private ToolStripMenuItem 轴旋转ToolStripMenuItem;
        private ToolStripMenuItem 轴镜像ToolStripMenuItem;
        private ToolStripMenuItem 缩放ToolStripMenuItem;
        private ToolStripTextBox toolStripTextBox_缩放比例;
        private ToolStripMenuItem toolStripMenuItem_放大2倍;
        private ToolStripMenuItem toolStripMenuItem_缩小2倍;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem 关阀分析ToolStripMenuItem;
        private ToolStripMenuItem 关阀分析不考虑水源ToolStripMenuItem;
        private ToolStripMenuItem 连通性检查ToolStripMenuItem1;
        private ToolStripMenuItem 下游连通性ToolStripMenuItem;
        private ToolStripMenuItem 上游连通性ToolStripMenuItem;
        private ToolStripMenuItem 标高推测ToolStripMenuItem;
        private ToolStripMenuItem 标高导出ToolStripMenuItem;
        private ToolStripMenuItem 显示水流ToolStripMenuItem;
        private ToolStripMenuItem 方向修复ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem 复制ToolStripMenuItem;
        private ToolStripMenuItem 粘贴ToolStripMenuItem;
        private ToolStripMenuItem 删除ToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem 对齐ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem 东西对齐ToolStripMenuItem;
        private ToolStripMenuItem 南北对齐ToolStripMenuItem;
        private ToolStripMenuItem 竖直对齐ToolStripMenuItem;
        private ToolStripMenuItem 自动对齐ToolStripMenuItem;
        private ToolStripMenuItem 排列ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem 楼层管理ToolStripMenuItem;
        private ToolStripMenuItem 水量分配ToolStripMenuItem;
        private ToolStripMenuItem 计算局部损失ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripMenuItem 重置ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ToolStripMenuItem_Floor;
        private ToolStripMenuItem 显示全部楼层ToolStripMenuItem;
        private ToolStripMenuItem 保存楼层视角ToolStripMenuItem;
        private ToolStripMenuItem 刷新楼层ToolStripMenuItem;
        private ToolStripSplitButton toolStripComboBox_浏览模式;
        private ToolStripMenuItem 浏览模式ToolStripMenuItem;
        private ToolStripMenuItem 编辑模式ToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem 显示节点ToolStripMenuItem;
        private ToolStripMenuItem 隐藏节点ToolStripMenuItem;
        private ToolStripMenuItem 节点大小ToolStripMenuItem;
        private ToolStripMenuItem 大ToolStripMenuItem;
        private ToolStripMenuItem 中ToolStripMenuItem;
        private ToolStripMenuItem 小ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem 显示阀门ToolStripMenuItem;
        private ToolStripMenuItem 隐藏阀门ToolStripMenuItem;
        private ToolStripMenuItem 管线粗细ToolStripMenuItem;
        private ToolStripMenuItem 大ToolStripMenuItem1;
        private ToolStripMenuItem 中ToolStripMenuItem1;
        private ToolStripMenuItem 小ToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem 缩放级别ToolStripMenuItem;
        private ToolStripMenuItem 放大ToolStripMenuItem2;
        private ToolStripMenuItem 正常ToolStripMenuItem;
        private ToolStripMenuItem 缩小ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem 隐藏内容ToolStripMenuItem;
        private ToolStripMenuItem 显示所有隐藏内容ToolStripMenuItem;
        private ToolStripMenuItem 隐藏ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem 添加底图ToolStripMenuItem;
        private ToolStripMenuItem 设置底图ToolStripMenuItem;
        private ToolStripMenuItem 显示隐藏底图ToolStripMenuItem;
        private ToolStripMenuItem 清除底图ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem 显示状态ToolStripMenuItem;
        private ToolStripMenuItem 隐藏状态ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem 显示流向ToolStripMenuItem;
        private ToolStripMenuItem 隐藏流向ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem 颜色分级管理ToolStripMenuItem;
        internal ToolStripComboBox cb_Node_Colour;
        internal ToolStripComboBox cb_Link_Colour;
        private ToolStripButton tb_颜色分级设置;
        private ToolStripSeparator toolStripSeparator21;
        private ContextMenuStrip 右键_Menu;
        private ToolStripMenuItem 视角ToolStripMenuItem;
        private ToolStripMenuItem 默认视角ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem 俯视图ToolStripMenuItem;
        private ToolStripMenuItem 正视图ToolStripMenuItem;
        private ToolStripMenuItem 重置视角ToolStripMenuItem;
        private ToolStripMenuItem 对齐ToolStripMenuItem1;
        private ToolStripMenuItem 东西对齐ToolStripMenuItem1;
        private ToolStripMenuItem 南北对齐ToolStripMenuItem1;
        private ToolStripMenuItem 竖直对齐ToolStripMenuItem1;
        private ToolStripMenuItem 自动对齐ToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem 设置长度ToolStripMenuItem;
        private ToolStripMenuItem 设为关闭ToolStripMenuItem;
        private ToolStripMenuItem 设为立管点ToolStripMenuItem;
        private ToolStripMenuItem 设为隐藏ToolStripMenuItem;
        private ToolStripMenuItem 显示ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem 复制ToolStripMenuItem1;
        private ToolStripMenuItem 粘贴ToolStripMenuItem1;
        private ToolStripMenuItem 转换为ToolStripMenuItem;
        private ToolStripMenuItem 基本节点ToolStripMenuItem;
        private ToolStripMenuItem 用户点ToolStripMenuItem;
        private ToolStripMenuItem 水库ToolStripMenuItem;
        private ToolStripMenuItem 水池ToolStripMenuItem;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem 全选ToolStripMenuItem;
        private ToolStripMenuItem 反选ToolStripMenuItem;
        private System.Windows.Forms.Timer timer_draw;
        private DMap map;
        private DMap CubeView;

    }
}
