/*
 * Renders one frame of the network map onto a caller-supplied Graphics. The draw order is area
 * polygons with their name labels, then links with per-type symbols, then node markers, then one
 * marker on the lowest-pressure junction or meter. DrawBackGroud stretches a cached bitmap between
 * two world corners, and DrawAuxiliary overlays drag, drawing and move previews for the current
 * mouse state. Pen widths and symbol sizes are divided by the current zoom so they keep a steady
 * size on screen while geometry scales. ScreenToMap and ScreenToVMap invert the screen mapping
 * using the control's half size, Zoom, MapCenter and the Z offset.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Hydro.Core.Model;
using Hydro.CommonBase;
using Hydro.MapView;
using Hydro.Core;
using System.Collections.Generic;
using System.Numerics;

namespace Hydro.MapUI
{
    public partial class MapViewer : UserControl
    {







        /// <summary>
        /// Draws areas, links and nodes in that order, so nodes paint over the links that meet them
        /// and links over the areas. Every pen created here is disposed at the end, except the
        /// Pen3D instances, which are released by their using blocks.
        /// </summary>
        private void Draw(Graphics bufferG, Template template)
        {

            if (template == null) return;
            var nodes = template.network.Nodes.ViewNodes;
            var links = template.network.Links.ViewLinks;
            var menShapes = template.network.Areas;
            var curclePoints = getCurclePoints().ToList();

            // Dividing by zoom makes pen widths and symbol sizes smaller in map units as zoom
            // grows. With zoom 2, area_multiply is 0.865, so a width of 1 * multiply covers about
            // the same device width as at zoom 1.
            var area_multiply = 1.73f / zoom;
            var multiply = area_multiply;
            // With these bounds the elevation checks below pass every finite value and skip only
            // an Elev equal to float.MaxValue or positive infinity.
            var MinElev = float.MinValue;
            var MaxElev = float.MaxValue;
            multiply *= Link_multiply;
            // Each entry pairs a diameter threshold (X) with a zoom threshold (Y). A size is
            // matched to the entry just before the first X it is smaller than. The item is hidden
            // unless zoom is above that Y. Diameters of 800 or more match nothing, leave the
            // threshold at 0, and stay visible.
            var 大小差距 = new List<PointF>
            {
                new PointF(0,0.08f),
                new PointF(150,0.03f),
                new PointF(300,0.001f),
                new PointF(800,0.0001f)
            };

            // Widths scale with multiply, which still includes Link_multiply, so these pens are
            // sized for links. 活动Pen is replaced before the nodes are drawn.
            Pen 管线Pen = new Pen(Color.FromArgb(0, 0, 255), 1 * multiply);
            Pen 活动Pen = new Pen(Color.Purple, 5 * multiply);
            Pen 活动Pen红色 = new Pen(Color.Red, 5 * multiply);
            Pen 阀门Pen = new Pen(Color.OrangeRed, 2 * multiply);
            Pen Selected = new Pen(Color.DeepSkyBlue, 5 * multiply);

            // One pen is recoloured for every area, so each polygon takes its own item.color and
            // nothing carries over from the previous area.
            using (Pen Pen3D = new Pen(Color.FromArgb(0, 0, 255), 2 * multiply))
            {
                foreach (var item in menShapes)
                {
                    if (item.Visible == false) continue;
                    // Areas facing away from the camera position are skipped before any point
                    // conversion is done.
                    if (IsFaceVisibleToCamera(item, GetCameraPosition()) == false) continue;
                    if (item.Elev < MinElev || item.Elev >= MaxElev) continue;

                    List<PointF> mapNodes = new List<PointF>();
                    foreach (var node in item.InnerNodes)
                    {
                        mapNodes.Add(CubeWorldPointToMapPoint(node, template.OffSet));
                    }
                    // A polygon needs at least three vertices. Areas with fewer converted points
                    // are not filled, outlined or labelled.
                    if (mapNodes.Count < 3) continue;
                    // 阀门Pen also takes the area colour here. Its colour is changed again only when
                    // LinkColour is set.
                    阀门Pen.Color = Pen3D.Color = item.color;
                    var pen = Pen3D;
                    // A hovered area is both filled and outlined with the Selected pen's colour,
                    // so the whole polygon turns sky blue, not just its border.
                    if (item.Hovered) pen = Selected;


                    bufferG.FillPolygon(pen.Brush, mapNodes.ToArray());
                    bufferG.DrawPolygon(pen, mapNodes.ToArray());

                    // The label anchor is the mean of the vertices, not the area centroid. For a
                    // square with corners (0,0), (4,0), (4,4), (0,4) it is (2,2).
                    var Point = new PointF(mapNodes.Average(p0 => p0.X), mapNodes.Average(p0 => p0.Y));
                    Brush myBrush = new SolidBrush(Color.White);

                    var state = bufferG.Save();
                    // Undoing the zoom scale lets the label be measured and placed in device
                    // units. The centre is multiplied by Zoom below to match. The Restore after
                    // DrawString must follow, or every later shape would draw unscaled.
                    bufferG.ScaleTransform(1 / Zoom.X, 1 / Zoom.Y);
                    // The font size is in device units after the scale is undone, so 100 * zoom
                    // grows with zoom and the label keeps a fixed size relative to the map.
                    Font font = new Font(FontFamily.GenericSansSerif, 100 * zoom);
                    SizeF stringSize = bufferG.MeasureString(item.Name, font);


                    var mappoint = new PointF(Point.X * Zoom.X, Point.Y * Zoom.Y);
                    var startx = mappoint.X - stringSize.Width / 2;
                    var starty = mappoint.Y - stringSize.Height / 2;
                    var startPoint = new PointF(startx, starty);
                    bufferG.DrawString(item.Name, font, myBrush, startPoint);
                    font.Dispose();
                    myBrush.Dispose();
                    bufferG.Restore(state);

                }
            }



            // Holds one key per flow-direction arrow drawn in this frame. A later link whose
            // screen midpoint gives the same key gets no arrow of its own.
            var LinkHash = new HashSet<long>();
            using (Pen Pen3D = new Pen(System.Drawing.Color.FromArgb(0, 0, 255), 2 * multiply))
            {
                foreach (var item in links)
                {
                    if (item.Visible == false) continue;
                    if (item.Elev < MinElev || item.Elev >= MaxElev) continue;

                    // The Pen3D below is recoloured per link only when LinkColour is set.
                    // Otherwise every link keeps the initial blue.
                    var p1 = WorldPointToMapPoint(item.StartNode, template.OffSet);
                    var p2 = WorldPointToMapPoint(item.EndNode, template.OffSet);

                    // A link is drawn as long as at least one of its ends is inside the visible
                    // region.
                    if (isVisible(p1) == false && isVisible(p2) == false) continue;
                    if (LinkColour != null)
                    {
                        var pen = Pen3D;
                        阀门Pen.Color = pen.Color = GraphHelper.getLinkColor(LinkColour, item);
                    }

                    // Hover overrides the link colour. Selection is handled separately at each
                    // draw call by choosing 活动Pen or 活动Pen红色.
                    var pen2 = Pen3D;
                    if (item.Hovered) pen2 = Selected;
                    var minDiam = 0f;
                    // For Diameter 200 the first X it is below is 300 (index 2), so minDiam is
                    // 0.03 from index 1 and the link is hidden at zoom 0.03 or lower. Diameter 0
                    // stops at index 1 and takes 0.08.
                    for (int i = 0; i < 大小差距.Count; i++)
                    {
                        var dd = 大小差距[i];
                        if (item.Diameter < dd.X)
                        {
                            minDiam = 大小差距[i - 1].Y;
                            break;
                        }
                    }
                    if (minDiam >= zoom) continue;

                    // Valves and pumps draw nothing, not even their line, unless they are selected
                    // or _ShowValve is on. Repeaters depend on their status instead.
                    if (item is ValveViewModel)
                    {
                        if (item.Selected || _ShowValve)
                        {
                            PointF middlePoint = new PointF((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
                            bufferG.DrawLines(item.Selected ? 活动Pen : pen2, new PointF[] { p1, p2 });

                            PointF[] linePoints;
                            // The selected symbol uses a half-size of 10 and the normal one 5,
                            // both times multiply, so a selected valve is drawn twice as large.
                            int x = item.Selected ? 10 : 5;
                            // The offsets run left-up, left-down, right-up, right-down and back to
                            // the start. Because two edges cross at the midpoint, the fill gives
                            // two triangles touching there. Each corner is passed through
                            // GraphHelper.getRotatePoint together with the midpoint and both ends.
                            linePoints = new PointF[] { GraphHelper.getRotatePoint(middlePoint.X - x * multiply, middlePoint.Y + x * multiply, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X - x * multiply, middlePoint.Y - x * multiply, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X + x * multiply, middlePoint.Y + x * multiply, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X + x * multiply, middlePoint.Y - x * multiply, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X - x * multiply, middlePoint.Y + x * multiply, middlePoint, p1, p2),
                                                                   };

                            bufferG.FillPolygon(item.Selected ? 活动Pen红色.Brush : pen2.Brush, linePoints);
                        }
                    }
                    else if (item is PumpViewModel)
                    {
                        if (item.Selected || _ShowValve)
                        {
                            PointF centerPoint = new PointF((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);


                            bufferG.DrawLines(item.Selected ? 活动Pen : pen2, new PointF[] { p1, p2 });
                            // The circle is built from curclePoints scaled by radius and shifted
                            // left by one radius. Like every other shape here, it is then passed
                            // through getRotatePoint with the link ends.
                            var radius = 5 * multiply;

                            var convertCurPoints = new List<PointF>();
                            curclePoints.ForEach(cp => convertCurPoints.Add(GraphHelper.getRotatePoint(centerPoint.X + cp.X * radius - radius, centerPoint.Y + cp.Y * radius, centerPoint, p1, p2)));
                            bufferG.FillPolygon(item.Selected ? 活动Pen红色.Brush : pen2.Brush, convertCurPoints.ToArray());


                            // The second shape is a block 2x wide and x deep on the positive-Y
                            // side of the centre. x doubles when the pump is selected, while the
                            // circle radius stays the same.
                            var x = item.Selected ? radius * 2 : radius;

                            PointF[] linePoints;
                            linePoints = new PointF[] { GraphHelper.getRotatePoint(centerPoint.X - x, centerPoint.Y + x, centerPoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(centerPoint.X - x, centerPoint.Y ,centerPoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(centerPoint.X + x, centerPoint.Y ,centerPoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(centerPoint.X + x, centerPoint.Y + x,centerPoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(centerPoint.X - x, centerPoint.Y + x, centerPoint, p1, p2)};

                            bufferG.FillPolygon(item.Selected ? 活动Pen红色.Brush : pen2.Brush, linePoints);
                        }
                    }
                    else if (item is RepeaterViewModel)
                    {
                        var repeater = item as RepeaterViewModel;
                        // A repeater whose status is not Normal is drawn only in edit mode.
                        if (repeater.Status == RepeaterViewModel.RepeatStatus.Normal || _IsEditMode)
                        {
                            bufferG.DrawLines(item.Selected ? 活动Pen : pen2, new PointF[] { p1, p2 });
                            // At least one split point is requested, even when RepeatTimes is 0 or
                            // negative, so every drawn repeater gets at least one name plate.
                            var nodes1 = GraphHelper.Get等分Nodes(p1, p2, Math.Max(repeater.RepeatTimes, 1));

                            for (int i = 0; i < nodes1.Count; i++)
                            {

                                var Point = nodes1[i];


                                // The plate is 20 by 16 times multiply, centred on the split
                                // point, and filled white so the link line does not show through
                                // the text.
                                RectangleF[] namePlate = new RectangleF[] { new RectangleF(Point.X - 10 * multiply, Point.Y - 8 * multiply, 20 * multiply, 16 * multiply) };
                                using (var white = new SolidBrush(Color.White)) bufferG.FillRectangles(white, namePlate);
                                var state = bufferG.Save();
                                bufferG.ScaleTransform(1 / Zoom.X, 1 / Zoom.Y);
                                var ind = repeater.GetIndex(i);
                                // A GetIndex result of 0 gives no prefix. Any other index is
                                // written in front of NetworkShowName.
                                var preText = ind == 0 ? "" : ind.ToString();
                                // Size 10 is in device units because the zoom scale is undone
                                // above, so repeater labels keep the same screen size at every
                                // zoom.
                                Font myFont = new Font(FontFamily.GenericSansSerif, 10);
                                var text = preText + repeater.NetworkShowName;
                                SizeF stringSize = bufferG.MeasureString(text, myFont);
                                var mappoint = new PointF(Point.X * Zoom.X, Point.Y * Zoom.Y);
                                var startx = mappoint.X - stringSize.Width / 2;
                                var starty = mappoint.Y - stringSize.Height / 2;
                                var startPoint = new PointF(startx, starty);
                                bufferG.DrawString(text, myFont, item.Selected ? 活动Pen.Brush : pen2.Brush, startPoint);
                                myFont.Dispose();
                                bufferG.Restore(state);

                                // stringSize is measured in device units, so it is divided by
                                // Zoom.X to compare with the plate's map-unit width. When the text
                                // is wider, the outlined plate is widened to the text plus 1 *
                                // multiply on each side.
                                if (stringSize.Width / Zoom.X > namePlate[0].Width)
                                {
                                    namePlate[0] = new RectangleF(Point.X - stringSize.Width / 2 / Zoom.X - 1 * multiply, Point.Y - 8 * multiply, stringSize.Width / Zoom.X + 2 * multiply, 16 * multiply);
                                }

                                // Any exception from drawing the outline is discarded, so the loop
                                // continues with the next split point and the next link.
                                try
                                {
                                    bufferG.DrawRectangles(管线Pen, namePlate);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        {
                            // The plain-link branch skips a link with a missing end before drawing
                            // anything.
                            if (item.StartNode == null || item.EndNode == null) continue;
                            try
                            {
                                bufferG.DrawLines(item.Selected ? 活动Pen : pen2, new PointF[] { p1, p2 });
                            }
                            catch (Exception)
                            {
                            }

                            if (_Template.mapOption._ShowFlowDirection)
                            {
                                PointF middlePoint = new PointF((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
                                var middlePointScreenPoint = MapToScreen(middlePoint);
                                // The key is built from the midpoint in screen coordinates with a
                                // cell argument of 5. Links whose midpoints give the same key
                                // share a single arrow.
                                var hashKey = GraphHelper.GetUlongByPoint(middlePointScreenPoint, 5);
                                if (!LinkHash.Contains(hashKey))
                                {
                                    LinkHash.Add(hashKey);
                                    bufferG.DrawLines(item.Selected ? 活动Pen : pen2, new PointF[] { p1, p2 });
                                    var radius = 5 * multiply;
                                    var symbol = 1f;
                                    // Negative flow mirrors the arrow along the link. Zero flow is
                                    // drawn the same as positive flow.
                                    if (item.EN_FLOW < 0) symbol = -1;
                                    var convertCurPoints = new List<PointF>();
                                    // symbol flips the circle's horizontal offset. With symbol -1
                                    // the circle moves to the other side of the midpoint.
                                    curclePoints.ForEach(cp => convertCurPoints.Add(GraphHelper.getRotatePoint(middlePoint.X - symbol * cp.X * radius + symbol * radius, middlePoint.Y + cp.Y * radius, middlePoint, p1, p2)));
                                    bufferG.FillPolygon(item.Selected ? 活动Pen红色.Brush : pen2.Brush, convertCurPoints.ToArray());
                                    var x = item.Selected ? radius * 2 : radius;

                                    PointF[] linePoints;
                                    // With symbol 1 the outline is a square of half-size x with a
                                    // notch cut from its left edge to the midpoint. With symbol -1
                                    // the notch opens from the right.
                                    linePoints = new PointF[] { GraphHelper.getRotatePoint(middlePoint.X + symbol * -x, middlePoint.Y + x, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X, middlePoint.Y, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X + symbol * -x, middlePoint.Y - x, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X + symbol * x, middlePoint.Y - x, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X + symbol * x, middlePoint.Y + x, middlePoint, p1, p2),
                                                                    GraphHelper.getRotatePoint(middlePoint.X + symbol * -x, middlePoint.Y + x, middlePoint, p1, p2),

                                                                   };
                                    bufferG.FillPolygon(item.Selected ? 活动Pen红色.Brush : pen2.Brush, linePoints);
                                }
                            }


                        }
                    }




                }
            }
            // Node sizes use area_multiply without Link_multiply, so node symbols do not follow
            // the link scaling.
            multiply = area_multiply;

            var JunctionHash = new HashSet<long>();

            // 活动Pen is replaced by a green pen for the rest of the method. Selected nodes and the
            // lowest-pressure marker use this pen, and the disposal at the end releases the green
            // one.
            活动Pen.Dispose();
            活动Pen = new Pen(Color.Green, 1 * multiply);
            // junction_Pen is a brush taken from 活动Pen. It is fetched again wherever the pen's
            // colour changes so fills follow the new colour.
            var junction_Pen = 活动Pen.Brush;
            SolidBrush solidBrushWhite = new SolidBrush(Color.White);
            using (Pen Pen3D = new Pen(System.Drawing.Color.FromArgb(255, 0, 0), 1 * multiply))
            {
                foreach (var item in nodes)
                {
                    if (item.Visible == false) continue;
                    if (item.Elev < MinElev || item.Elev >= MaxElev) continue;
                    var pen = Pen3D;
                    Brush distriBrush = pen.Brush;
                    // With multiply 0.865 and junction_multiply 1, radius is 0.4325. A default
                    // junction disc is 6 * radius and an operated-node ring is 18 * radius.
                    var radius = (float)(multiply * 0.5);
                    radius *= junction_multiply;
                    var Point = WorldPointToMapPoint(item, template.OffSet);

                    if (isVisible(Point) == false) continue;
                    // The key comes from the map-space point with a cell argument of 0.1. Only the
                    // first node to produce a key is drawn.
                    var hashKey = GraphHelper.GetUlongByPoint(Point, 0.1f);
                    if (JunctionHash.Contains(hashKey)) continue;

                    // The key is recorded before the diameter check below. A later node with the
                    // same key stays hidden even if this node is itself hidden by zoom.
                    JunctionHash.Add(hashKey);
                    if (NodeColour != null)
                    {
                        // NodeColour recolours both the normal pen and the green selection pen for
                        // this node. Without NodeColour they keep their previous colours.
                        活动Pen.Color = pen.Color = GraphHelper.getNodeColor(NodeColour, item);
                        distriBrush = pen.Brush;
                        junction_Pen = 活动Pen.Brush;
                    }

                    // Hover swaps in the Selected pen and doubles radius. That enlarges every
                    // symbol below, and tanks and reservoirs double it once more.
                    if (item.Hovered)
                    {
                        pen = Selected;
                        distriBrush = pen.Brush;
                        radius *= 2;
                    }
                    RectangleF rectangle = new RectangleF(Point.X - 5 * radius, Point.Y - 5 * radius, 10 * radius, 10 * radius);
                    var minDiam = 0f;
                    for (int i = 0; i < 大小差距.Count; i++)
                    {
                        var dd = 大小差距[i];
                        if (item.MaxDiameter < dd.X)
                        {
                            minDiam = 大小差距[i - 1].Y;
                            break;
                        }
                    }
                    // This works like the link filter but uses MaxDiameter, so a node is hidden at
                    // the same zoom as the widest link that meets it.
                    if (minDiam >= zoom) continue;
                    // The operated node is checked first, so its marker replaces any type-specific
                    // symbol. It is a white disc of 18 * radius with an outer ring and an inner
                    // ring of 6 * radius.
                    if (item == _OperaNode)
                    {
                        var itemRectangle = new RectangleF(rectangle.X - 4 * radius, rectangle.Y - 4 * radius, rectangle.Width + 8 * radius, rectangle.Height + 8 * radius);
                        bufferG.FillEllipse(solidBrushWhite, itemRectangle);
                        itemRectangle = new RectangleF(rectangle.X + 2 * radius, rectangle.Y + 2 * radius, rectangle.Width - 4 * radius, rectangle.Height - 4 * radius);
                        bufferG.DrawEllipse(item.Selected ? 活动Pen : pen, itemRectangle);
                        itemRectangle = new RectangleF(rectangle.X - 4 * radius, rectangle.Y - 4 * radius, rectangle.Width + 8 * radius, rectangle.Height + 8 * radius);
                        bufferG.DrawEllipse(item.Selected ? 活动Pen : pen, itemRectangle);
                    }
                    else if (item.ID == _EndPoint)
                    {
                        // The end point is matched by ID, not by reference. It gets a white disc
                        // and ring with an X drawn from the corners of the inner 6 * radius
                        // square.
                        var itemRectangle = new RectangleF(rectangle.X - 4 * radius, rectangle.Y - 4 * radius, rectangle.Width + 8 * radius, rectangle.Height + 8 * radius);
                        bufferG.FillEllipse(solidBrushWhite, itemRectangle);
                        itemRectangle = new RectangleF(rectangle.X - 4 * radius, rectangle.Y - 4 * radius, rectangle.Width + 8 * radius, rectangle.Height + 8 * radius);
                        bufferG.DrawEllipse(item.Selected ? 活动Pen : pen, itemRectangle);
                        var startPoint = new PointF(rectangle.X + 2 * radius, rectangle.Y + 2 * radius);
                        var endPoint = new PointF(startPoint.X + 6 * radius, startPoint.Y + 6 * radius);
                        bufferG.DrawLine(item.Selected ? 活动Pen : pen, startPoint, endPoint);
                        startPoint = new PointF(rectangle.X + 2 * radius, rectangle.Y + 8 * radius);
                        endPoint = new PointF(startPoint.X + 6 * radius, startPoint.Y - 6 * radius);
                        bufferG.DrawLine(item.Selected ? 活动Pen : pen, startPoint, endPoint);
                    }
                    else if (item is TankViewModel)
                    {
                        // Tanks double radius again before rebuilding the 10 * radius box. The
                        // bottom half is filled full width and the top half only the middle 6 *
                        // radius.
                        radius *= 2;
                        rectangle = new RectangleF(Point.X - 5 * radius, Point.Y - 5 * radius, 10 * radius, 10 * radius);
                        var rectangle1 = new RectangleF(rectangle.X, rectangle.Y + 5 * radius, 10 * radius, 5 * radius);
                        var rectangle2 = new RectangleF(rectangle.X + 2 * radius, rectangle.Y, 6 * radius, 5 * radius);
                        bufferG.FillRectangle(item.Selected ? junction_Pen : distriBrush, rectangle1);
                        bufferG.FillRectangle(item.Selected ? junction_Pen : distriBrush, rectangle2);
                    }
                    else if (item is ReservoirViewModel)
                    {
                        // The reservoir body is 6 * radius tall starting 2 * radius down, with two
                        // 1 by 2 radius feet at the outer corners.
                        radius *= 2;
                        rectangle = new RectangleF(Point.X - 5 * radius, Point.Y - 5 * radius, 10 * radius, 10 * radius);
                        var rectangle1 = new RectangleF(rectangle.X, rectangle.Y + 2 * radius, rectangle.Width, 6 * radius);
                        var rectangle2 = new RectangleF(rectangle.X, rectangle.Y + 8 * radius, 1 * radius, 2 * radius);
                        var rectangle3 = new RectangleF(rectangle.X + 9 * radius, rectangle.Y + 8 * radius, 1 * radius, 2 * radius);
                        bufferG.FillRectangle(item.Selected ? junction_Pen : distriBrush, rectangle1);
                        bufferG.FillRectangle(item.Selected ? junction_Pen : distriBrush, rectangle2);
                        bufferG.FillRectangle(item.Selected ? junction_Pen : distriBrush, rectangle3);
                    }
                    else if (item is MeterViewModel)
                    {

                        // A meter is a filled disc with a white disc inset by one radius and a
                        // vertical line through its centre.
                        bufferG.FillEllipse(item.Selected ? junction_Pen : distriBrush, rectangle);
                        var rectangle1 = new RectangleF(rectangle.X + 1 * radius, rectangle.Y + 1 * radius, rectangle.Width - 2 * radius, rectangle.Height - 2 * radius);
                        bufferG.FillEllipse(solidBrushWhite, rectangle1);
                        var startPoint = new PointF(rectangle.X + 5 * radius, rectangle.Y);
                        var endPoint = new PointF(rectangle.X + 5 * radius, rectangle.Y + 10 * radius);
                        bufferG.DrawLine(item.Selected ? 活动Pen : pen, startPoint, endPoint);
                    }
                    else
                    {
                        // Plain junctions use a smaller 6 * radius disc and appear only when
                        // selected or when _ShowJunction is on.
                        rectangle = new RectangleF(Point.X - 3 * radius, Point.Y - 3 * radius, 6 * radius, 6 * radius);
                        if (item.Selected || _ShowJunction) bufferG.FillEllipse(item.Selected ? junction_Pen : distriBrush, rectangle);
                    }

                }
            }



            using (Pen Pen3D = new Pen(System.Drawing.Color.FromArgb(255, 0, 0), 1 * multiply))
            {
                Brush distriBrush = Pen3D.Brush;

                // Junctions and meters are taken only with a real pressure: the default float
                // comparer sorts NaN before every number, so a node without a result would be
                // picked first. With no result at all, the check below skips the marker.
                var 最低压力Node = nodes.Where(n => (n is JunctionViewModel || n is MeterViewModel) && !float.IsNaN(n.EN_PRESSURE)).OrderBy(n => n.EN_PRESSURE).FirstOrDefault();
                if (最低压力Node != null && !float.IsNaN(最低压力Node.EN_PRESSURE))
                {
                    var pen = Pen3D;
                    var radius = (float)(multiply * 0.5);
                    radius *= junction_multiply;
                    // The marker is drawn even if this node was hidden above by the visibility,
                    // hash or diameter checks.
                    var Point = WorldPointToMapPoint(最低压力Node, template.OffSet);
                    var hashKey = GraphHelper.GetUlongByPoint(Point, 0.1f);

                    JunctionHash.Add(hashKey);
                    // Without NodeColour the marker uses the red Pen3D. When the node is selected
                    // it uses the green 活动Pen.
                    if (NodeColour != null)
                    {
                        pen.Color = GraphHelper.getNodeColor(NodeColour, 最低压力Node);
                        distriBrush = pen.Brush;
                        junction_Pen = 活动Pen.Brush;
                    }
                    RectangleF rectangle = new RectangleF(Point.X - 5 * radius, Point.Y - 5 * radius, 10 * radius, 10 * radius);
                    var minDiam = 0f;
                    for (int i = 0; i < 大小差距.Count; i++)
                    {
                        var dd = 大小差距[i];
                        if (最低压力Node.MaxDiameter < dd.X)
                        {
                            minDiam = 大小差距[i - 1].Y;
                            break;
                        }
                    }
                    // These three points form a small triangle between 2 * radius and 4 * radius
                    // from the node on the negative-Y side.
                    PointF pointL = new PointF(Point.X - 4 * radius, Point.Y - 2 * radius),
                            pointR = new PointF(Point.X + 4 * radius, Point.Y - 2 * radius),
                            pointB = new PointF(Point.X, Point.Y - 4 * radius);
                    bufferG.DrawPolygon(最低压力Node.Selected ? 活动Pen : pen, new[] { pointL, pointR, pointB });
                    // The white disc and ring have the same 18 * radius size as the operated-node
                    // marker.
                    var itemRectangle = new RectangleF(rectangle.X - 4 * radius, rectangle.Y - 4 * radius, rectangle.Width + 8 * radius, rectangle.Height + 8 * radius);
                    bufferG.FillEllipse(solidBrushWhite, itemRectangle);
                    itemRectangle = new RectangleF(rectangle.X - 4 * radius, rectangle.Y - 4 * radius, rectangle.Width + 8 * radius, rectangle.Height + 8 * radius);
                    bufferG.DrawEllipse(最低压力Node.Selected ? 活动Pen : pen, itemRectangle);



                }
            }

            // 活动Pen here is the green pen created for the nodes. The purple one was disposed
            // earlier.
            管线Pen.Dispose();
            活动Pen.Dispose();
            活动Pen红色.Dispose();
            阀门Pen.Dispose();
            Selected.Dispose();
            solidBrushWhite.Dispose();
        }



        /// <summary>已读入的底图及其文件（路径与修改时间），文件不变时重绘不再解码</summary>
        Image _backGroundImage;
        string _backGroundKey;
        /// <summary>
        /// 底图：模板的底图文件拉伸在两个角点之间，位于底图标高上，仅在显示底图时绘制。
        /// </summary>
        private void DrawBackGroud(Graphics bufferG, Template template)
        {
            // Returns without drawing when there is no template, the picture option is off, or the
            // image file does not exist.
            if (template == null || !mapOption.isShowPic || !System.IO.File.Exists(template.BackGroundImg_FullPath)) return;
            PointF p1 = template.BackGroundPoint1, p2 = template.BackGroundPoint2;
            // top takes the larger Y and bottom the smaller, so the corners are correct whichever
            // way the two stored points were picked.
            float left = Math.Min(p1.X, p2.X), right = Math.Max(p1.X, p2.X), top = Math.Max(p1.Y, p2.Y), bottom = Math.Min(p1.Y, p2.Y);
            // DrawImage with three points needs the upper-left, upper-right and lower-left corners
            // in that order, and the fourth corner is inferred from them. All three are projected
            // at BackGroundElev.
            var corners = new[] { new PointF(left, top), new PointF(right, top), new PointF(left, bottom) }
                .Select(p => WorldPointToMapPoint(p, template.BackGroundElev)).ToArray();
            // The corners go to device pixels and the image is drawn without the world
            // transform: libgdiplus (Mono) ignores that transform when drawing to a parallelogram.
            using (var transform = bufferG.Transform) transform.TransformPoints(corners);
            var state = bufferG.Save();
            bufferG.ResetTransform();
            // The cache key combines the path with the file's last write time. Replacing the file
            // on disk forces a reload, and an unchanged file is decoded only once.
            string key = template.BackGroundImg_FullPath + System.IO.File.GetLastWriteTimeUtc(template.BackGroundImg_FullPath).Ticks;
            if (key != _backGroundKey)
            {
                // The previous image is released before a new one is decoded, so only one cached
                // bitmap is held at a time.
                _backGroundImage?.Dispose();
                // Image.FromStream needs its stream to stay open for the life of the image.
                // Copying it into a new Bitmap lets both the stream and the decoded image be
                // disposed here.
                using (var stream = System.IO.File.OpenRead(template.BackGroundImg_FullPath))
                using (var image = Image.FromStream(stream))
                    _backGroundImage = new Bitmap(image);
                _backGroundKey = key;
            }
            bufferG.DrawImage(_backGroundImage, corners);
            // Restoring the state brings back the world transform that was reset for the image, so
            // later drawing on bufferG is in map coordinates again.
            bufferG.Restore(state);
        }

        private void DrawAuxiliary(Graphics bufferG, Template template)
        {
            // Preview pens use 2 / zoom instead of the 1.73 / zoom used for the network pens.
            var areaMultiply = 2f / zoom;
            if (_isDragging)
            {
                // A drag start or mouse position at the origin counts as not yet set, and no
                // rectangle is drawn.
                if (DragStartPos != new PointF(0, 0) && mousePosition != new PointF(0, 0))
                {
                    label_center.Text = string.Format("S:{0}:{1} E:{2}:{3}", DragStartPos.X, DragStartPos.Y, mousePosition.X, mousePosition.Y);
                    PointF position = DragStartPos;
                    // The corner is the smaller coordinate on each axis and the size is the
                    // absolute difference, so dragging in any direction gives the same rectangle.
                    var moveTarget = new PointF(Math.Min(mousePosition.X, position.X), Math.Min(mousePosition.Y, position.Y));
                    var sizeTarget = new SizeF(Math.Abs(position.X - mousePosition.X), Math.Abs(position.Y - mousePosition.Y));
                    // A zero width or height is raised to 0.01, so a straight horizontal or
                    // vertical drag still draws a visible rectangle.
                    if (sizeTarget.Width == 0) sizeTarget.Width = 0.01f;
                    if (sizeTarget.Height == 0) sizeTarget.Height = 0.01f;
                    RectangleF rect = new RectangleF(moveTarget, sizeTarget);
                    using (Pen penR2 = new Pen(Color.Black, 0.5f * areaMultiply))
                    {
                        bufferG.DrawRectangles(penR2, new[] { rect });
                    }
                }
            }

            if (_isPainting)
            {
                // In sub-network pipe mode, the rubber-band end is the point GetZZWorldPoint
                // returns for the first junction's 3D position, the mouse and the vector (0,0,1).
                if (_mouseState == MapViewEnum.MouseState.创建子网络管线)
                {
                    var point3d = GetZZWorldPoint(_select_junction1.Position3D, _MousePosition, new Vector3(0, 0, 1));
                    using (Pen penDelta0 = new Pen(Color.Black, 1 * areaMultiply))
                    {
                        penDelta0.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        bufferG.DrawLine(penDelta0, WorldPointToMapPoint(_select_junction1), WorldPointToMapPoint(point3d));
                    }
                }
                else
                {
                    using (Pen penDelta0 = new Pen(Color.Black, 1 * areaMultiply))
                    {
                        penDelta0.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        if (mapOption.IsOrtho)
                        {
                            // In ortho mode the end point comes from GetZZWorldPoint with the
                            // vector (1,1,0) instead of the raw mouse position.
                            var point3d = GetZZWorldPoint(_select_junction1.Position3D, _MousePosition, new Vector3(1, 1, 0));
                            var screenP = WorldPointToMapPoint(point3d);
                            bufferG.DrawLine(penDelta0, WorldPointToMapPoint(_select_junction1), screenP);
                        }
                        else
                        {
                            // Outside ortho mode the dashed line goes straight to _MousePosition,
                            // which is used as a map point without conversion.
                            bufferG.DrawLine(penDelta0, WorldPointToMapPoint(_select_junction1), _MousePosition);
                        }
                    }
                }

            }

            if (_isDrawingPolygon)
            {
                if (polygonPoints.Count > 0)
                {
                    // The preview works on a copy so that appending the mouse position does not
                    // change polygonPoints. With one stored point, the copy still has the two
                    // points DrawLines needs.
                    var polygonPoints2 = polygonPoints.ToList();
                    polygonPoints2.Add(new PointF(mousePosition.X, mousePosition.Y));
                    using (Pen penR2 = new Pen(Color.Black, 1 * areaMultiply))
                    {
                        penR2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        bufferG.DrawLines(penR2, polygonPoints2.ToArray());
                    }
                }
            }


            // The background-picture rectangle has no zero-size guard, unlike the drag rectangle
            // above.
            if (_isSettingBackGroundPictur)
            {
                PointF position = DragStartPos;
                var moveTarget = new PointF(Math.Min(mousePosition.X, position.X), Math.Min(mousePosition.Y, position.Y));
                var sizeTarget = new SizeF(Math.Abs(position.X - mousePosition.X), Math.Abs(position.Y - mousePosition.Y));
                RectangleF rect = new RectangleF(moveTarget, sizeTarget);
                using (Pen penR2 = new Pen(Color.Black, 1 * areaMultiply))
                {
                    bufferG.DrawRectangles(penR2, new[] { rect });
                }
            }

            if (_isMovingObject)
            {
                var mousePoint = _MousePosition;
                // _undoOldValue must hold a PointF3D while an object is being moved. Any other
                // value makes this cast throw.
                var _oldPoint = (PointF3D)_undoOldValue;
                // The old position is projected at its own Z, so the dashed line starts where the
                // object was drawn before the move.
                var undoOldValuePoint = WorldPointToMapPoint(new PointF(_oldPoint.X, _oldPoint.Y), _oldPoint.Z);
                List<PointF> points = new List<PointF>() { undoOldValuePoint, mousePoint };
                using (Pen pen = new Pen(Color.Black, 1 * areaMultiply))
                {
                    pen.DashStyle = DashStyle.Dash;
                    bufferG.DrawLines(pen, points.ToArray());
                }
            }

        }







        /// <summary>
        /// 屏幕坐标转换成视坐标
        /// </summary>
        /// <param name="screenPos"></param>
        /// <param name="z">调整Z轴高度</param>
        /// <returns></returns>
        private PointF ScreenToVMap(PointF screenPos, float z = 0.0f)
        {
            // Integer halves of the control size are used, so an odd width of 801 gives 400.
            int halfWidth = map.Width / 2;
            int halfHeight = map.Height / 2;
            float t = (screenPos.X - halfWidth - Z(z).X) / Zoom.X + MapCenter.X;
            // Unlike ScreenToMap, Y here is only shifted by the half height and divided by Zoom.Y.
            // It ignores both the Z offset and MapCenter.Y.
            float u = (screenPos.Y - halfHeight) / Zoom.Y + 0;
            return new PointF(t, u);
        }

        /// <summary>
        /// 屏幕坐标转换成地图坐标
        /// </summary>
        /// <param name="screenPos"></param>
        /// <param name="z">调整Z轴高度</param>
        /// <returns></returns>
        private PointF ScreenToMap(PointF screenPos, float z = 0.0f)
        {
            // (Screen位置 – 屏幕中心位置 – Zfact *Z变时) / 缩放比 + MapCenter位置
            int halfWidth = map.Width / 2;
            int halfHeight = map.Height / 2;
            // With map width 800, screenPos.X 500, Z(z).X 0, Zoom.X 2 and MapCenter.X 10, t = (500
            // - 400 - 0) / 2 + 10 = 60. The Y axis is handled the same way using MapCenter.Y and
            // Z(z).Y.
            float t = (screenPos.X - halfWidth - Z(z).X) / Zoom.X + MapCenter.X;
            float u = (screenPos.Y - halfHeight - Z(z).Y) / Zoom.Y + MapCenter.Y;
            return new PointF(t, u);
        }
    }
}
