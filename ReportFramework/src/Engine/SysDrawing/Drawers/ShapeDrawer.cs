/*
 * Draws one AbstractShape onto a report page with System.Drawing. Draw asks the base drawer for
 * the page that holds the shape, converts the shape's location and size to page coordinates, and
 * builds a GraphicsPath whose outline depends on the shape type. It then paints in a fixed order:
 * an optional background rectangle, then the path (gradient fill, or an outline in the foreground
 * colour), then an optional border on top. GetBrush turns each colour pair into a solid or linear
 * gradient brush.
 */
using System;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using System.Drawing.Drawing2D;
using ReportFramework.Engine.SysDrawing.Templates;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class ShapeDrawer : SDReportDrawer
    {
        /// <summary>
        /// Shape being drawn; Draw reads its type, geometry, padding, colours, border and, for the
        /// default case, its own path.
        /// </summary>
        AbstractShape _shapeInfo;

        /// <summary>
        /// Leaves page selection to the base drawer; only the shape is stored here.
        /// </summary>
        public ShapeDrawer(AbstractShape shapeInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _shapeInfo = shapeInfo;
        }

        /// <summary>
        /// Same as the other constructor, but passes an explicit page to the base drawer.
        /// </summary>
        public ShapeDrawer(AbstractShape shapeInfo, IReportInfo reportInfo,
            SDReportPage page)
            : base(reportInfo, page)
        {
            _shapeInfo = shapeInfo;
        }

        /// <summary>
        /// Drops the shape reference when the drawer is finalized; nothing else is released here.
        /// </summary>
        ~ShapeDrawer()
        {
            _shapeInfo = null;
        }

        public override void Draw()
        {
            // Only the two curve band cases fill these four Bezier control points.
            PointF[] bezierPoints = new PointF[4];

            SDReportPage page = GetPage(_shapeInfo.Location, _shapeInfo.Height);
            Graphics g = page.Graphics;

            // All path coordinates below are built from these page-space values, not from the
            // shape's raw location and size.
            PointF globalLocation = GetPageLocation(_shapeInfo.Location);
            SizeF globalSize = GetObjectSize(_shapeInfo.Size);
            // Bottom-right corner in page space. For example, location (10,20) with size 40x30
            // gives (50,50).
            PointF globalSizePoint = new PointF(globalLocation.X + globalSize.Width, globalLocation.Y + globalSize.Height);

            GraphicsPath gp = new GraphicsPath();

            // Each case adds points to gp in outline order, so the path closes back to its first
            // point. The default case replaces gp with a path copied from the shape.
            switch (_shapeInfo.Type)
            {
                case AbstractShape.ShapeType.ArrowUp:
                    {
                        // Horizontal midpoint, which becomes the tip. With the example corners
                        // (10,20) and (50,50): tip (30,20), base from (10,50) to (50,50).
                        float quarter1 = (float)((globalSizePoint.X - globalLocation.X) / 2f + globalLocation.X);
                        gp.AddLine(globalLocation.X, globalSizePoint.Y, quarter1, globalLocation.Y);
                        gp.AddLine(quarter1, globalLocation.Y, globalSizePoint.X, globalSizePoint.Y);
                        gp.AddLine(globalSizePoint.X, globalSizePoint.Y, globalLocation.X, globalSizePoint.Y);
                        break;
                    }
                case AbstractShape.ShapeType.ArrowDown:
                    {
                        // Mirror of ArrowUp. The base runs along the top edge and the tip sits at
                        // the bottom middle.
                        float quarter3 = (float)((globalSizePoint.X - globalLocation.X) / 2f + globalLocation.X);
                        gp.AddLine(globalLocation.X, globalLocation.Y, quarter3, globalSizePoint.Y);
                        gp.AddLine(quarter3, globalSizePoint.Y, globalSizePoint.X, globalLocation.Y);
                        gp.AddLine(globalSizePoint.X, globalLocation.Y, globalLocation.X, globalLocation.Y);
                        break;
                    }
                case AbstractShape.ShapeType.Star:
                    {

                        // Padding is taken off both sides, so the star is inset inside the padded
                        // box.
                        float height = globalSize.Height - _shapeInfo.Padding * 2;
                        float width = globalSize.Width - _shapeInfo.Padding * 2;

                        float x = globalLocation.X + _shapeInfo.Padding;
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        float h = height / 3;
                        float w = width / 3;
                        float half_w = width / 2;

                        // With a 90x90 box at (0,0): p1 top (45,0); p4 (0,30) and p5 (90,30) are
                        // the side points; p8 (15,90) and p9 (75,90) are the feet; p10 (45,70) is
                        // the notch between the feet; p6 about (25.7,54) and p7 about (64.3,54)
                        // are the lower inner corners.
                        PointF p1 = new PointF(x + half_w, y + 0);
                        PointF p2 = new PointF(x + w, y + h);
                        PointF p3 = new PointF(x + (width - w), y + h);
                        PointF p4 = new PointF(x + 0, y + h);
                        PointF p5 = new PointF(x + width, y + h);
                        PointF p6 = new PointF(x + width / 3.5f, y + (height - height / 2.5f));
                        PointF p7 = new PointF(x + (width - width / 3.5f), y + (height - height / 2.5f));
                        PointF p8 = new PointF(x + width / 6, y + height);
                        PointF p9 = new PointF(x + (width - width / 6), y + height);
                        PointF p10 = new PointF(x + half_w, y + (height - height / 4.5f));

                        // Lines run p1→p2→p4→p6→p8→p10→p9→p7→p5→p3→p1, switching between outer
                        // points and inner corners to trace a five-pointed star.
                        gp.AddLine(p1, p2);
                        gp.AddLine(p2, p4);
                        gp.AddLine(p4, p6);
                        gp.AddLine(p6, p8);
                        gp.AddLine(p8, p10);
                        gp.AddLine(p10, p9);
                        gp.AddLine(p9, p7);
                        gp.AddLine(p7, p5);
                        gp.AddLine(p5, p3);
                        gp.AddLine(p3, p1);

                        break;
                    }
                case AbstractShape.ShapeType.LeftFillArrow:
                    {
                        float height = globalSize.Height - _shapeInfo.Padding * 2;
                        float width = globalSize.Width - _shapeInfo.Padding * 2;

                        float x = globalLocation.X + _shapeInfo.Padding;
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        // The point sits at half the inner height.
                        float arrow_height = height / 2;

                        // The band covers the left half of the inner width and ends in a point 5
                        // units further right, not scaled by zoom. With width 100 and height 40 at
                        // (0,0): p2 (50,0), p3 (55,20), p4 (50,40).
                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x + width / 2, y);
                        PointF p3 = new PointF(p2.X + 5, y + arrow_height);
                        PointF p4 = new PointF(p2.X, y + height);
                        PointF p5 = new PointF(x, y + height);

                        gp.AddLine(p1, p2);
                        gp.AddLine(p2, p3);
                        gp.AddLine(p3, p4);
                        gp.AddLine(p4, p5);
                        gp.AddLine(p5, p1);

                        break;
                    }
                case AbstractShape.ShapeType.RightFillArrow:
                    {
                        float height = globalSize.Height - _shapeInfo.Padding * 2;
                        float width = globalSize.Width - _shapeInfo.Padding * 2;

                        // x here is the right-hand edge: the location plus the inner width, minus
                        // the padding. The points then run leftwards from it.
                        float x = globalLocation.X + width - _shapeInfo.Padding;
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        float arrow_height = height / 2;

                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x - width / 2, y);
                        // The point juts 5 units left of the band's inner edge. With x=100 and
                        // width 100: p2 (50,0) and p3 (45,20).
                        PointF p3 = new PointF(p2.X - 5, y + arrow_height);
                        PointF p4 = new PointF(p2.X, y + height);
                        PointF p5 = new PointF(x, y + height);

                        gp.AddLine(p1, p2);
                        gp.AddLine(p2, p3);
                        gp.AddLine(p3, p4);
                        gp.AddLine(p4, p5);
                        gp.AddLine(p5, p1);

                        break;
                    }
                case AbstractShape.ShapeType.LeftBrokenRect:
                    {
                        float height = globalSize.Height - _shapeInfo.Padding * 2;
                        float width = globalSize.Width - _shapeInfo.Padding * 2;

                        float x = globalLocation.X + _shapeInfo.Padding;
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        // Only the top half of the inner height is covered: p4 stops at y +
                        // arrow_height.
                        float arrow_height = height / 2;

                        PointF p1 = new PointF(x, y);
                        // Narrow top-left piece, a third of the width wide, whose right side
                        // slants 5 units inwards going down to mid-height.
                        PointF p2 = new PointF(x + width / 3, y);
                        PointF p3 = new PointF(p2.X - 5, y + arrow_height);
                        PointF p4 = new PointF(x, y + arrow_height);

                        gp.AddLine(p1, p2);
                        gp.AddLine(p2, p3);
                        gp.AddLine(p3, p4);
                        gp.AddLine(p4, p1);

                        break;
                    }
                case AbstractShape.ShapeType.RightBrokenRect:
                    {
                        float height = globalSize.Height - _shapeInfo.Padding * 2;
                        float width = globalSize.Width - _shapeInfo.Padding * 2;

                        // Mirrored piece measured from the right-hand edge, with the slant going 5
                        // units outwards towards the middle.
                        float x = globalLocation.X + width - _shapeInfo.Padding;
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        float arrow_height = height / 2;

                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x - width / 3, y);
                        PointF p3 = new PointF(p2.X + 5, y + arrow_height);
                        PointF p4 = new PointF(x, y + arrow_height);

                        gp.AddLine(p1, p2);
                        gp.AddLine(p2, p3);
                        gp.AddLine(p3, p4);
                        gp.AddLine(p4, p1);

                        break;
                    }
                case AbstractShape.ShapeType.LeftTopTriangle:
                    {
                        // The padding moves this shape left rather than inwards, and its size
                        // comes from the shape's own Width and Height, not from the converted
                        // globalSize.
                        float x = globalLocation.X + (-_shapeInfo.Padding);
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        // Right triangle with its right angle at the top-left corner, through the
                        // top-right and bottom-left points.
                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x + _shapeInfo.Width, y);
                        PointF p3 = new PointF(x, y + _shapeInfo.Height);

                        gp.AddLine(p1, p2);
                        gp.AddLine(p2, p3);
                        gp.AddLine(p3, p1);

                        break;
                    }
                case AbstractShape.ShapeType.CurveBandLeft:
                    {
                        float height = globalSize.Height - _shapeInfo.Padding * 2;
                        float width = globalSize.Width - _shapeInfo.Padding * 2;

                        // The padding shifts x left, but the width used is still the padded inner
                        // width.
                        float x = globalLocation.X + (-_shapeInfo.Padding);
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        // Fixed offsets scaled by ZoomFactor. At zoom 1 the top edge is solid for
                        // 132 units, and the notch is 11 wide and 11 deep.
                        float charBodystart = 132f * ZoomFactor;
                        float bodyCurve = 11f * ZoomFactor;
                        float arrowCurve = 11f * ZoomFactor;

                        // The outline runs from (x+132, y) left along the top, down the left side,
                        // along the bottom, and up the right side to the notch depth. It then
                        // comes back left to (x+143, y+11).
                        PointF p1 = new PointF(x + charBodystart, y);
                        PointF p2 = new PointF(x, y);
                        PointF p3 = new PointF(x, y + height);
                        PointF p4 = new PointF(x + width, y + height);
                        PointF p5 = new PointF(x + width, y + bodyCurve);
                        PointF p6 = new PointF(x + charBodystart + arrowCurve, y + bodyCurve);

                        bezierPoints[0] = new PointF(x + charBodystart, y);
                        bezierPoints[1] = new PointF(x + charBodystart + 7f * ZoomFactor, y + 3.3f * ZoomFactor);
                        bezierPoints[2] = new PointF(x + charBodystart + 4.6f * ZoomFactor, y + bodyCurve - 1.4f * ZoomFactor);
                        bezierPoints[3] = new PointF(x + charBodystart + arrowCurve, y + bodyCurve);

                        gp.AddLine(p1, p2);
                        gp.AddLine(p2, p3);
                        gp.AddLine(p3, p4);
                        gp.AddLine(p4, p5);
                        gp.AddLine(p5, p6);
                        // The control points are passed in reverse order so the curve starts at
                        // p6, where the last line ended, and curves up to p1. This closes the
                        // notch as one connected outline.
                        gp.AddBezier(bezierPoints[3], bezierPoints[2], bezierPoints[1], bezierPoints[0]);

                        break;
                    }
                case AbstractShape.ShapeType.CurveBandRight:
                    {
                        float height = globalSize.Height - _shapeInfo.Padding * 2;
                        float width = globalSize.Width - _shapeInfo.Padding * 2;

                        float x = globalLocation.X + (-_shapeInfo.Padding);
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        float bodyCurve = 11f * ZoomFactor;
                        float arrowCurve = 11f * ZoomFactor;

                        // Places the notch 132 zoomed units plus its own width in from the right.
                        // With width 300 at zoom 1 it starts at 157 and ends at 168.
                        float charBodystart = width - 132f * ZoomFactor - arrowCurve;

                        // The outline goes from the notch end right along the bottom, up the right
                        // side, left along the top, and down the left side to the notch depth. It
                        // then goes right to the notch start.
                        PointF p1 = new PointF(x + charBodystart + arrowCurve, y + height);
                        PointF p2 = new PointF(x + width, y + height);
                        PointF p3 = new PointF(x + width, y);
                        PointF p4 = new PointF(x, y);
                        PointF p5 = new PointF(x, y + height - bodyCurve);
                        PointF p6 = new PointF(x + charBodystart, y + height - bodyCurve);

                        bezierPoints[0] = new PointF(x + charBodystart, y + height - bodyCurve);
                        bezierPoints[1] = new PointF(x + charBodystart + 7f * ZoomFactor, y + height - bodyCurve + 0.7f * ZoomFactor);
                        bezierPoints[2] = new PointF(x + charBodystart + 5.8f * ZoomFactor, y + height - 1.7f * ZoomFactor);
                        bezierPoints[3] = new PointF(x + charBodystart + arrowCurve, y + height);

                        gp.AddLine(p1, p2);
                        gp.AddLine(p2, p3);
                        gp.AddLine(p3, p4);
                        gp.AddLine(p4, p5);
                        gp.AddLine(p5, p6);
                        // Forward order here: the curve runs from p6 down to p1, so the path joins
                        // up without a gap.
                        gp.AddBezier(bezierPoints[0], bezierPoints[1], bezierPoints[2], bezierPoints[3]);

                        break;
                    }
                case AbstractShape.ShapeType.ArrowLeft:
                    {
                        // Vertical midpoint, which becomes the tip on the left edge. The base runs
                        // along the full right edge.
                        float middle = (globalSizePoint.Y - globalLocation.Y) / 2f + globalLocation.Y;
                        gp.AddLine(globalSizePoint.X, globalLocation.Y, globalLocation.X, middle);
                        gp.AddLine(globalLocation.X, middle, globalSizePoint.X, globalSizePoint.Y);
                        gp.AddLine(globalSizePoint.X, globalSizePoint.Y, globalSizePoint.X, globalLocation.Y);
                        break;
                    }
                case AbstractShape.ShapeType.Circle:
                    {
                        // Ellipse filling the padded box; a square box gives a circle.
                        gp.AddEllipse(globalLocation.X + _shapeInfo.Padding, globalLocation.Y + _shapeInfo.Padding,
                            globalSize.Width - _shapeInfo.Padding * 2, globalSize.Height - _shapeInfo.Padding * 2);
                        break;
                    }
                case AbstractShape.ShapeType.PaddedLeft:
                case AbstractShape.ShapeType.PaddedRight:
                case AbstractShape.ShapeType.ArrowEndLeft:
                case AbstractShape.ShapeType.ArrowEndRight:
                    {
                        // the band leaves, on its side, the room of the arrow end that the other shape of the pair fills
                        float height = globalSize.Height - _shapeInfo.Padding * 2;
                        float width = globalSize.Width - _shapeInfo.Padding * 2;

                        float x = globalLocation.X + _shapeInfo.Padding;
                        float y = globalLocation.Y + _shapeInfo.Padding;

                        // Width of the arrow end, 5 units at zoom 1. The Left variants put the
                        // point or the gap on the left side, and the Right variants on the right
                        // side.
                        float arrowEnd = 5 * ZoomFactor;
                        bool left = _shapeInfo.Type == AbstractShape.ShapeType.PaddedLeft || _shapeInfo.Type == AbstractShape.ShapeType.ArrowEndLeft;

                        if (_shapeInfo.Type == AbstractShape.ShapeType.PaddedLeft || _shapeInfo.Type == AbstractShape.ShapeType.PaddedRight)
                        {
                            // Rectangle narrowed by arrowEnd. For the Left variant it is pushed
                            // right, which leaves the gap on the left.
                            gp.AddRectangle(new RectangleF(left ? x + arrowEnd : x, y, width - arrowEnd, height));
                        }
                        else
                        {
                            // Triangle on the outer edge. With x=0 and width 100 at zoom 1, the
                            // Left variant uses base 5 and tip 0; the Right variant uses base 95
                            // and tip 100.
                            float baseX = left ? x + arrowEnd : x + width - arrowEnd;
                            float tipX = left ? x : x + width;
                            gp.AddLine(baseX, y, tipX, y + height / 2);
                            gp.AddLine(tipX, y + height / 2, baseX, y + height);
                            gp.AddLine(baseX, y + height, baseX, y);
                        }

                        break;
                    }
                default:
                    {
                        // Custom shape: each point of the shape's own path goes through
                        // GetPageLocation. The point types are copied unchanged, so curves and
                        // subpaths keep their structure.
                        PointF[] points = new PointF[_shapeInfo.ShapePath.PathData.Points.Length];

                        for(int i = 0; i < _shapeInfo.ShapePath.PathData.Points.Length; ++i)
                        {
                            PointF p = GetPageLocation(_shapeInfo.ShapePath.PathData.Points[i]);
                            points[i] = p;
                        }
                        gp = new GraphicsPath(points, _shapeInfo.ShapePath.PathData.Types, FillMode.Alternate);

                        break;
                    }
            }

            // Equal colours are passed, so this is always a solid brush in the foreground colour.
            // It is used to outline the path when there is no gradient.
            Brush solidBrush = GetBrush(globalLocation, globalSizePoint, _shapeInfo.ForegroundColor, _shapeInfo.ForegroundColor);
            Brush backgroundBrush = null;
            Brush gradientBrush = null;

            // Uses Color equality, so the background is skipped only for a value equal to
            // Color.Transparent.
            if (_shapeInfo.BackgroundColor != Color.Transparent)
            {
                backgroundBrush = GetBrush(globalLocation, globalSizePoint, _shapeInfo.BackgroundColor, _shapeInfo.BackgroundColor);
            }

            // A gradient needs both fill colours. If either one equals Color.Transparent, the path
            // is outlined instead of filled.
            if (_shapeInfo.FillColor1 != Color.Transparent && _shapeInfo.FillColor2 != Color.Transparent)
            {
                gradientBrush = GetBrush(globalLocation, globalSizePoint, _shapeInfo.FillColor1, _shapeInfo.FillColor2);
            }

            if (backgroundBrush != null)
            {
                // Drawn first so the path and border land on top of it. Its size is the shape's
                // own Width and Height, not the converted globalSize.
                g.FillRectangle(backgroundBrush, globalLocation.X, globalLocation.Y, _shapeInfo.Width, _shapeInfo.Height);
            }
            // Filling and outlining are exclusive: a filled path gets no foreground outline.
            if (gradientBrush != null)
            {
                g.FillPath(gradientBrush, gp);
            }
            else
            {
                g.DrawPath(new Pen(solidBrush), gp);
            }
                        
            // Drawn last so it stays visible over the fill. A null border or one marked IsNone
            // draws nothing.
            if (_shapeInfo.Border != null && !_shapeInfo.Border.IsNone)
            {
                Pen pen = new Pen(_shapeInfo.Border.Color, _shapeInfo.Border.Size);
                g.DrawPath(pen, gp);
            }
        }

        /// <summary>
        /// p1 and p2 set the gradient line, which the callers pass as the top-left and bottom-right
        /// corners, so colours blend along the diagonal.
        /// </summary>
        Brush GetBrush(PointF p1, PointF p2, Color color1, Color color2)
        {
            // Equal colours need no gradient, so a plain solid brush is returned.
            if (color1.Equals(color2))
                return new SolidBrush(color1);

            try
            {
                return new LinearGradientBrush(p1, p2, color1, color2);
            }
            catch (System.OutOfMemoryException)
            {
                return new SolidBrush(color1);
            }
        }
    }
}
