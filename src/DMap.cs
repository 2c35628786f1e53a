/*
 * Renders a map panel by drawing every layer into an off-screen bitmap under a world-to-screen
 * transform, then copying that bitmap to the screen in one step. The actual drawing and mouse
 * handling come from delegates handed to Init. Until Init runs, painting and mouse input do
 * nothing. The map dimensions and both templates are read through the shared TContainer, and
 * Status reports which layer OnPaint is drawing at any moment.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Hydro.MapView;
using Color = System.Drawing.Color;
using Hydro.MapUI;

namespace Hydro.MapUI
{
    public class DMap : System.Windows.Forms.Panel
    {
        private bool _needPaintAll = false; 
        /// <summary>
        /// Shared state for the map: mapOption, _newTemplate and _Template all read and write
        /// through this object, so replacing it in Init switches all three at once.
        /// </summary>
        public TContainer TC = new TContainer();
        private MapDimensions mapOption0 = new MapDimensions();
        public MapDimensions mapOption { set { TC.mapOption = value; } get { return TC.mapOption; } }
        [Browsable(false)]
        public Template _newTemplate { set { TC.newTemplate = value; } get { return TC.newTemplate; } }

        [Browsable(false)]
        public Template _Template { get { return TC.template; } }
        public DrawDelegate DrawNet = null;
        public DrawDelegate DrawNetNew = null;
        public DrawDelegate DrawBackGroundPic = null;
        public DrawDelegate DrawAuxiliary = null; 
        public MouseDelegate onMouseDown = null;
        public MouseDelegate onMouseMove = null;
        public MouseDelegate onMouseUp = null;
        public MouseDelegate onMouseWheel = null; 
        public DrawingMode drawingMode = DrawingMode.All;
        bool Inited = false;
        Bitmap buffer = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Moves through the painting stages in OnPaint and returns to Ready when a paint finishes
        /// or is skipped; other code can read it to tell whether a paint is in progress.
        /// </summary>
        public DrawingStatus Status = DrawingStatus.Ready;

        public DMap()
        {
            InitializeComponent();
           
            DoubleBuffered = true;
        }

        /// <summary>
        /// Both arrays need at least four entries, read by position: draws are net, new net,
        /// background, auxiliary; mouse handlers are down, move, up, wheel. A null entry passes
        /// here and only fails when that delegate is called.
        /// </summary>
        public void Init(TContainer TC, DrawDelegate [] Draws, MouseDelegate [] MouseEvents)
        {
            this.TC = TC;
            this.DrawNet = Draws[0];
            this.DrawNetNew = Draws[1];
            this.DrawBackGroundPic = Draws[2];
            this.DrawAuxiliary = Draws[3];
            this.onMouseDown = MouseEvents[0];
            this.onMouseMove = MouseEvents[1];
            this.onMouseUp = MouseEvents[2];
            this.onMouseWheel = MouseEvents[3];
            Inited = true;
            this.Status = DrawingStatus.Ready;
        }         

        
        protected override void OnPaint(PaintEventArgs e)
        {
            Status = DrawingStatus.drawingBase;
           
            base.OnPaint(e);

            if (!Inited)
            {
                Status = DrawingStatus.Ready;
                return;
            }
            // An infinite zoom would make the scale transform unusable, so the paint is skipped.
            if (float.IsInfinity(mapOption.zoom)) { Status = DrawingStatus.Ready; return; }
            _needPaintAll = false;
            // The bitmap is rebuilt only when the panel size changes, and the old one is disposed
            // first.
            if (buffer == null || !(buffer.Width == this.Width) || !(buffer.Height == Height))
            {
                if (buffer != null)
                    buffer.Dispose();
                buffer = new Bitmap(this.Width, this.Height);

            }

            using (Graphics g = Graphics.FromImage(buffer))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Color.Transparent);
                // Screen = (world - Center) scaled by (zoom, -zoom) plus half the panel size, so Y
                // points up. With a 784x507 panel, zoom 2 and Center (100,50), world (110,60)
                // gives (20,-20) and lands at (412,233).
                g.TranslateTransform(Width / 2, Height / 2);
                g.ScaleTransform(mapOption.zoom, -mapOption.zoom);//坐标平面转成正向的
                g.TranslateTransform(-mapOption.Center.X, -mapOption.Center.Y);

                Status = DrawingStatus.drawingPic;

                // Layers are drawn from bottom to top: background, net, new net, then auxiliary on
                // top. The auxiliary delegate receives no template.
                DrawBackGroundPic(g, _Template);

                Status = DrawingStatus.drawingNet;
                DrawNet(g ,_Template);

                Status = DrawingStatus.drawingNetNew;
                // The new network is drawn only when a new template exists and has a network.
                if (this._newTemplate?.network != null) DrawNetNew(g, _newTemplate);
                Status = DrawingStatus.drawingOthers;
                DrawAuxiliary(g, null);

            
                e.Graphics.DrawImage(buffer, 0, 0);
            }
            Status = DrawingStatus.Ready;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Mouse events reach the handlers only after Init has run.
            if (Inited)
                onMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Inited)
                onMouseMove(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (Inited)
                onMouseUp(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // The event is marked handled only after Init, so before Init the wheel still passes
            // on.
            if (Inited)
                onMouseWheel(e);
            // Handled, so the wheel is not passed on to the viewer, which would zoom again.
            if (Inited && e is HandledMouseEventArgs handled) handled.Handled = true;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The back buffer is released here because it is created outside the designer
            // components.
            if (disposing) buffer?.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MapContainer
            // 
            this.Name = "MapContainer";
            this.Size = new System.Drawing.Size(784, 507);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
