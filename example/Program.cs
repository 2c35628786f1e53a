// Example host: one form holding the MapViewer with the PropertyForm docked at its right.
// Usage: Hydro.MapUI.Example.exe [network.inp]
using System;
using System.Windows.Forms;
using Hydro.MapUI;
using Hydro.MapView;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        var form = new Form { Text = "Hydro.MapUI", Width = 1300, Height = 700 };
        var map = new MapViewer(true) { Dock = DockStyle.Fill };
        var property = new PropertyForm { Dock = DockStyle.Right, Width = 260 };
        form.Controls.Add(map);
        form.Controls.Add(property);
        GlobalObject.map = map;
        GlobalObject.PropertyForm = property;
        if (args.Length > 0)
            form.Shown += (s, e) => map.SetData(new Template { filePath = args[0] });
        Application.Run(form);
    }
}
