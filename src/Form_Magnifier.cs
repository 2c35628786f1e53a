/*
 * Window that shows only the given nodes and links. It builds a fresh network from them and hands
 * it to its own MapViewer as the template. Once the window is shown, it calls the viewer's
 * view-reset handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Hydro.MapView;

namespace Hydro.MapUI
{
    /// <summary>放大镜：在自己的地图中放大显示给定的节点与管线</summary>
    public class Form_Magnifier : Form
    {
        public MapViewer viewer = new MapViewer(false) { Dock = DockStyle.Fill };

        public Form_Magnifier(List<IBaseViewModel> objs)
        {
            Text = "放大镜";
            Width = 600;
            Height = 450;
            var network = new MapViewNetWork();
            network.Nodes.AddRange(objs.OfType<NodeViewModel>());
            network.Links.AddRange(objs.OfType<LinkViewModel>());
            viewer._Template = new Template { network = network };
            Controls.Add(viewer);
            Shown += (s, e) => viewer.重置视角ToolStripMenuItem_Click(this, e);
        }
    }
}
