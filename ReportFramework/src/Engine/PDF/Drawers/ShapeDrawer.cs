/*
 * Draws one report shape onto a PDF page using PdfSharp. A ShapeDrawer keeps the shape description
 * passed to its constructor. Draw looks up the page and its XGraphics and turns the shape's
 * location and size into a page-space box from sPoint to ePoint. It then builds an XGraphicsPath
 * for the shape's type: fixed geometry computed inside that box for the named types, or the
 * shape's own path points for any other type. The path is painted in up to three passes: an
 * optional background rectangle, then the path filled with the fill gradient or the foreground
 * color, then an optional border outline.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.PDF;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.PDF.Utils;
#endregion
namespace ReportFramework.Engine.PDF.Drawers
{
    /// <summary>
    /// A class that knows how to draw a shape on a PDF surface
    /// </summary>
    public class ShapeDrawer : PDFReportDrawer
    {
        #region Private Memebers
        /// <summary>
        /// Shape description set by either constructor. Draw reads its type, location, size,
        /// padding, margin, path, colors and border from it.
        /// </summary>
        private AbstractShape _shapeInfo;
        #endregion
        #region Constructors
        /// <summary>
        /// The class constructor
        /// </summary>
        /// <param name="shapeInfo"></param>
        /// <param name="reportInfo"></param>
        public ShapeDrawer(AbstractShape shapeInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _shapeInfo = shapeInfo;
        }
        /// <summary>
        /// The class constructor
        /// </summary>
        /// <param name="shapeInfo"></param>
        /// <param name="reportInfo"></param>
        /// <param name="page"></param>
        public ShapeDrawer(AbstractShape shapeInfo, IReportInfo reportInfo, PDFReportPage page)
            : base(reportInfo, page)
        {
            _shapeInfo = shapeInfo;
        }
        /// <summary>
        /// The class destructor
        /// </summary>
        ~ShapeDrawer()
        {
            _shapeInfo = null;
        }
        #endregion
        #region Abstract Method Implementations
        /// <summary>
        /// This draws the report element out to a PDF report surface
        /// </summary>
        public override void Draw()
        {
            // Only the two curve band cases fill these four slots. They hold the start, two
            // control points and end of the single Bezier segment in those outlines.
            XPoint[] bpoints = new XPoint[4];
            // The page comes from the shape's location and height, and all drawing below goes
            // through that page's Graphics object.
            PDFReportPage page = GetPage(_shapeInfo.Location, _shapeInfo.Height);
            // Only read by the two curve band cases, where it widens the fixed 132-unit span
            // before the curve.
            float marginV = _shapeInfo.MargineV;

            XGraphics gfx = page.Graphics;

            // sPoint is the top-left of the shape's box in page coordinates, and ePoint is the
            // opposite corner, sPoint plus the object size.
            XSize size = GetObjectSize(_shapeInfo.Size);
            XPoint sPoint = GetPageLocation(_shapeInfo.Location);
            XPoint ePoint = new XPoint(sPoint.X + size.Width, sPoint.Y + size.Height);

            // Starts empty, and each case adds lines or figures to it; the default case replaces
            // it with a path built from the shape's own points.
            XGraphicsPath path = new XGraphicsPath();

            // Most named cases first inset the box by Padding on every side (h and w lose 2 *
            // Padding), and scale fixed offsets such as the 5-unit arrow point by ZoomFactor so
            // they grow with the zoom.
            switch (_shapeInfo.Type)
            {
                case AbstractShape.ShapeType.ArrowUp:
                    // Apex at the top middle, base along the bottom edge. With sPoint (10,20) and
                    // size 40x30, ePoint is (50,50) and middleX is 30, so the lines run (10,50) to
                    // (30,20) to (50,50) and back to (10,50).
                    float middleX = (float)((ePoint.X - sPoint.X) / 2 + sPoint.X);
                    path.AddLine(sPoint.X, ePoint.Y, middleX, sPoint.Y);
                    path.AddLine(middleX, sPoint.Y, ePoint.X, ePoint.Y);
                    path.AddLine(ePoint.X, ePoint.Y, sPoint.X, ePoint.Y);
                    break;
                case AbstractShape.ShapeType.ArrowDown:
                    // Mirror of ArrowUp: the base runs along the top edge and the apex sits at the
                    // bottom middle.
                    float middleX1 = (float)((ePoint.X - sPoint.X) / 2 + sPoint.X);
                    path.AddLine(sPoint.X, sPoint.Y, middleX1, ePoint.Y);
                    path.AddLine(middleX1, ePoint.Y, ePoint.X, sPoint.Y);
                    path.AddLine(ePoint.X, sPoint.Y, sPoint.X, sPoint.Y);
                    break;
                case AbstractShape.ShapeType.Star:
                    // The star fits the padded box. With xStart and yStart at 0 and w = h = 60,
                    // the points are p0 (30,0), p1 (20,20), p2 (40,20), p3 (0,20), p4 (60,20), p5
                    // (17.1,36), p6 (42.9,36), p7 (10,60), p8 (50,60) and p9 (30,46.7).
                    float h = (float)size.Height - _shapeInfo.Padding * 2;
                    float w = (float)size.Width - _shapeInfo.Padding * 2;

                    float xStart = (float)sPoint.X + _shapeInfo.Padding;
                    float yStart = (float)sPoint.Y + _shapeInfo.Padding;
                    float h3 = h / 3;
                    float w3 = w / 3;

                    float w2 = w / 2;

                    XPoint p0 = new XPoint(xStart + w2, yStart + 0);
                    XPoint p1 = new XPoint(xStart + w3, yStart + h3);
                    XPoint p2 = new XPoint(xStart + (w - w3), yStart + h3);
                    XPoint p3 = new XPoint(xStart + 0, yStart + h3);
                    XPoint p4 = new XPoint(xStart + w, yStart + h3);
                    XPoint p5 = new XPoint(xStart + (w / 3.5f), yStart + (h - h / 2.5f));
                    XPoint p6 = new XPoint(xStart + (w - w / 3.5f), yStart + (h - h / 2.5f));
                    XPoint p7 = new XPoint(xStart + w / 6, yStart + h);
                    XPoint p8 = new XPoint(xStart + (w - w / 6), yStart + h);
                    XPoint p9 = new XPoint(xStart + w2, yStart + (h - h / 4.5f));

                    // The order alternates outer tips and inner corners: p0 top, p1 inner, p3 left
                    // tip, p5 inner, p7 lower left tip, p9 inner, p8 lower right tip, p6 inner, p4
                    // right tip, p2 inner and back to p0. Changing the order would cross the
                    // edges.
                    path.AddLine(p0, p1);
                    path.AddLine(p1, p3);
                    path.AddLine(p3, p5);
                    path.AddLine(p5, p7);
                    path.AddLine(p7, p9);
                    path.AddLine(p9, p8);
                    path.AddLine(p8, p6);
                    path.AddLine(p6, p4);
                    path.AddLine(p4, p2);
                    path.AddLine(p2, p0);

                    break;
                case AbstractShape.ShapeType.LeftFillArrow:
                    float hx5 = (float)size.Height - _shapeInfo.Padding * 2;
                    float wx5 = (float)size.Width - _shapeInfo.Padding * 2;

                    float xStartx5 = (float)sPoint.X + _shapeInfo.Padding;
                    float yStartx5 = (float)sPoint.Y + _shapeInfo.Padding;

                    float h2x5 = hx5 / 2;

                    // Rectangle over the left half of the padded box, with a point jutting 5 *
                    // ZoomFactor to the right at mid-height. With size 100x20 at (0,0), Padding 2
                    // and ZoomFactor 1, the points are (2,2), (50,2), (55,10), (50,18) and (2,18).
                    XPoint p0x5 = new XPoint(xStartx5, yStartx5);
                    XPoint p1x5 = new XPoint(xStartx5 + wx5 / 2, yStartx5);
                    XPoint p2x5 = new XPoint(p1x5.X + 5 * ZoomFactor, yStartx5 + h2x5);
                    XPoint p3x5 = new XPoint(p1x5.X, yStartx5 + hx5);
                    XPoint p4x5 = new XPoint(xStartx5, yStartx5 + hx5);

                    path.AddLine(p0x5, p1x5);
                    path.AddLine(p1x5, p2x5);
                    path.AddLine(p2x5, p3x5);
                    path.AddLine(p3x5, p4x5);
                    path.AddLine(p4x5, p0x5);

                    break;
                case AbstractShape.ShapeType.RightFillArrow:
                    float hx6 = (float)size.Height - _shapeInfo.Padding * 2;
                    float wx6 = (float)size.Width - _shapeInfo.Padding * 2;

                    // The anchor is the right edge of the padded box, and the points step
                    // leftwards from it. Same numbers as above: xStartx6 is 0 + 96 - 2 = 94,
                    // giving (94,2), (46,2), a point at (41,10), then (46,18) and (94,18).
                    float xStartx6 = (float)sPoint.X + wx6 - _shapeInfo.Padding;
                    float yStartx6 = (float)sPoint.Y + _shapeInfo.Padding;

                    float h2x6 = hx6 / 2;

                    XPoint p0x6 = new XPoint(xStartx6, yStartx6);
                    XPoint p1x6 = new XPoint(xStartx6 - wx6 / 2, yStartx6);
                    XPoint p2x6 = new XPoint(p1x6.X - 5 * ZoomFactor, yStartx6 + h2x6);
                    XPoint p3x6 = new XPoint(p1x6.X, yStartx6 + hx6);
                    XPoint p4x6 = new XPoint(xStartx6, yStartx6 + hx6);

                    path.AddLine(p0x6, p1x6);
                    path.AddLine(p1x6, p2x6);
                    path.AddLine(p2x6, p3x6);
                    path.AddLine(p3x6, p4x6);
                    path.AddLine(p4x6, p0x6);

                    break;
                case AbstractShape.ShapeType.LeftBrokenRect:
                    float hx7 = (float)size.Height - _shapeInfo.Padding * 2;
                    float wx7 = (float)size.Width - _shapeInfo.Padding * 2;

                    float xStartx7 = (float)sPoint.X + _shapeInfo.Padding;
                    float yStartx7 = (float)sPoint.Y + _shapeInfo.Padding;

                    float h2x7 = hx7 / 2;

                    // Covers only the top half of the padded box, a third of its width wide, with
                    // the right edge slanting 5 * ZoomFactor inward at the bottom. With wx7 96,
                    // hx7 16 and the start at (2,2), the points are (2,2), (34,2), (29,10) and
                    // (2,10).
                    XPoint p0x7 = new XPoint(xStartx7, yStartx7);
                    XPoint p1x7 = new XPoint(xStartx7 + wx7 / 3, yStartx7);
                    XPoint p2x7 = new XPoint(p1x7.X - 5 * ZoomFactor, yStartx7 + h2x7);
                    XPoint p3x7 = new XPoint(xStartx7, yStartx7 + h2x7);

                    path.AddLine(p0x7, p1x7);
                    path.AddLine(p1x7, p2x7);
                    path.AddLine(p2x7, p3x7);
                    path.AddLine(p3x7, p0x7);

                    break;
                case AbstractShape.ShapeType.RightBrokenRect:
                    float hx8 = (float)size.Height - _shapeInfo.Padding * 2;
                    float wx8 = (float)size.Width - _shapeInfo.Padding * 2;

                    // Mirror of the left broken rect, anchored at the right edge. With the same
                    // numbers the points are (94,2), (62,2), (67,10) and (94,10).
                    float xStartx8 = (float)sPoint.X + wx8 - _shapeInfo.Padding;
                    float yStartx8 = (float)sPoint.Y + _shapeInfo.Padding;

                    float h2x8 = hx8 / 2;

                    XPoint p0x8 = new XPoint(xStartx8, yStartx8);
                    XPoint p1x8 = new XPoint(xStartx8 - wx8 / 3, yStartx8);
                    XPoint p2x8 = new XPoint(p1x8.X + 5 * ZoomFactor, yStartx8 + h2x8);
                    XPoint p3x8 = new XPoint(xStartx8, yStartx8 + h2x8);

                    path.AddLine(p0x8, p1x8);
                    path.AddLine(p1x8, p2x8);
                    path.AddLine(p2x8, p3x8);
                    path.AddLine(p3x8, p0x8);

                    break;
                case AbstractShape.ShapeType.LeftTopTriangle:
                    // The right angle is at (xStartx9, yStartx9). The legs run _shapeInfo.Width to
                    // the right and _shapeInfo.Height down, so this case uses neither size nor the
                    // padded width and height.
                    float xStartx9 = (float)sPoint.X - _shapeInfo.Padding;
                    float yStartx9 = (float)sPoint.Y + _shapeInfo.Padding;

                    XPoint p0x9 = new XPoint(xStartx9, yStartx9);
                    XPoint p1x9 = new XPoint(xStartx9 + _shapeInfo.Width, yStartx9);
                    XPoint p2x9 = new XPoint(xStartx9, yStartx9 + _shapeInfo.Height);

                    path.AddLine(p0x9, p1x9);
                    path.AddLine(p1x9, p2x9);
                    path.AddLine(p2x9, p0x9);

                    break;
                case AbstractShape.ShapeType.CurveBandLeft:
                    float hx10 = (float)size.Height - _shapeInfo.Padding * 2;
                    float wx10 = (float)size.Width - _shapeInfo.Padding * 2;

                    float xStartx10 = (float)sPoint.X + (0 - _shapeInfo.Padding);
                    float yStartx10 = (float)sPoint.Y + _shapeInfo.Padding - 0.1f * ZoomFactor;

                    // The band is full height from its left edge up to bezierStartX. From there a
                    // curve drops 11 * ZoomFactor over 11 * ZoomFactor of width, and the rest of
                    // the band runs at that lower top edge to the right side. With marginV 0 and
                    // ZoomFactor 1, the curve spans x 132 to 143 past the start.
                    float bezierStartX = (132f + marginV) * ZoomFactor;
                    float bezierHeight = 11f * ZoomFactor;
                    float bezierCurve = 11f * ZoomFactor;

                    XPoint p0x10 = new XPoint(xStartx10 + bezierStartX, yStartx10);
                    XPoint p1x10 = new XPoint(xStartx10, yStartx10);
                    XPoint p2x10 = new XPoint(xStartx10, yStartx10 + hx10);
                    XPoint p3x10 = new XPoint(xStartx10 + wx10, yStartx10 + hx10);
                    XPoint p4x10 = new XPoint(xStartx10 + wx10, yStartx10 + bezierHeight);
                    XPoint p5x10 = new XPoint(xStartx10 + bezierStartX + bezierCurve, yStartx10 + bezierHeight);

                    bpoints[0] = new XPoint(xStartx10 + bezierStartX, yStartx10);
                    bpoints[1] = new XPoint(xStartx10 + bezierStartX + 7 * ZoomFactor, yStartx10 + 3.3f * ZoomFactor);
                    bpoints[2] = new XPoint(xStartx10 + bezierStartX + 4.6f * ZoomFactor, yStartx10 + bezierHeight - 1.4f * ZoomFactor);
                    bpoints[3] = new XPoint(xStartx10 + bezierStartX + bezierCurve, yStartx10 + bezierHeight);

                    // The outline runs from the curve start left along the top, down, along the
                    // bottom, up the right side, then left to the curve end. The Bezier is added
                    // with its points reversed so that it continues from p5 back to p0 and closes
                    // the shape.
                    path.AddLine(p0x10, p1x10);
                    path.AddLine(p1x10, p2x10);
                    path.AddLine(p2x10, p3x10);
                    path.AddLine(p3x10, p4x10);
                    path.AddLine(p4x10, p5x10);
                    path.AddBezier(bpoints[3], bpoints[2], bpoints[1], bpoints[0]);

                    break;
                case AbstractShape.ShapeType.CurveBandRight:
                    float hx11 = (float)size.Height - _shapeInfo.Padding * 2;
                    float wx11 = (float)size.Width - _shapeInfo.Padding * 2;

                    float xStartx11 = (float)sPoint.X + (0 - _shapeInfo.Padding);
                    float yStartx11 = (float)sPoint.Y + _shapeInfo.Padding;

                    float curveHeight = 11 * ZoomFactor;
                    float bezierWidth = 11 * ZoomFactor;
                    // Places the curve so the full-height span on the right is (132 + marginV) *
                    // ZoomFactor wide. With wx11 400, marginV 0 and ZoomFactor 1, bezierEnd is 400
                    // - 132 - 11 = 257. The curve runs from x 257 to 268, and the bottom edge runs
                    // from 268 to 400.
                    float bezierEnd = wx11 - (132 + marginV) * ZoomFactor - bezierWidth;

                    XPoint p0x11 = new XPoint(xStartx11 + bezierEnd + bezierWidth, yStartx11 + hx11);
                    XPoint p1x11 = new XPoint(xStartx11 + wx11, yStartx11 + hx11);
                    XPoint p2x11 = new XPoint(xStartx11 + wx11, yStartx11);
                    XPoint p3x11 = new XPoint(xStartx11, yStartx11);
                    XPoint p4x11 = new XPoint(xStartx11, yStartx11 + hx11 - curveHeight);
                    XPoint p5x11 = new XPoint(xStartx11 + bezierEnd, yStartx11 + hx11 - curveHeight);

                    bpoints[0] = new XPoint(xStartx11 + bezierEnd, yStartx11 + hx11 - curveHeight);
                    bpoints[1] = new XPoint(xStartx11 + bezierEnd + 7 * ZoomFactor, yStartx11 + hx11 - curveHeight + 0.7f * ZoomFactor);
                    bpoints[2] = new XPoint(xStartx11 + bezierEnd + 5.8f * ZoomFactor, yStartx11 + hx11 - 1.7f * ZoomFactor);
                    bpoints[3] = new XPoint(xStartx11 + bezierEnd + bezierWidth, yStartx11 + hx11);

                    // Starts where the curve ends on the bottom edge and goes right, up, along the
                    // full top edge, and down the left side to the raised height. It then goes
                    // right to the curve start, and the Bezier runs forward back down to p0.
                    path.AddLine(p0x11, p1x11);
                    path.AddLine(p1x11, p2x11);
                    path.AddLine(p2x11, p3x11);
                    path.AddLine(p3x11, p4x11);
                    path.AddLine(p4x11, p5x11);
                    path.AddBezier(bpoints[0], bpoints[1], bpoints[2], bpoints[3]);

                    break;
                case AbstractShape.ShapeType.ArrowLeft:
                    // Tip at the left middle and base along the right edge; the box from (0,0) to
                    // (40,30) gives (40,0), (0,15), (40,30).
                    float middleY = (float)((ePoint.Y - sPoint.Y) / 2 + sPoint.Y);
                    path.AddLine(ePoint.X, sPoint.Y, sPoint.X, middleY);
                    path.AddLine(sPoint.X, middleY, ePoint.X, ePoint.Y);
                    path.AddLine(ePoint.X, ePoint.Y, ePoint.X, sPoint.Y);
                    break;
                case AbstractShape.ShapeType.Circle:
                    // The ellipse fills the box inset by Padding on each side, so it is a true
                    // circle only when the box is square.
                    path.AddEllipse(sPoint.X + _shapeInfo.Padding, sPoint.Y + _shapeInfo.Padding, size.Width - _shapeInfo.Padding * 2, size.Height - _shapeInfo.Padding * 2);
                    break;
                case AbstractShape.ShapeType.PaddedLeft:
                case AbstractShape.ShapeType.PaddedRight:
                case AbstractShape.ShapeType.ArrowEndLeft:
                case AbstractShape.ShapeType.ArrowEndRight:
                    // the band leaves, on its side, the room of the arrow end that the other shape of the pair fills
                    float hx12 = (float)size.Height - _shapeInfo.Padding * 2;
                    float wx12 = (float)size.Width - _shapeInfo.Padding * 2;

                    float xStartx12 = (float)sPoint.X + _shapeInfo.Padding;
                    float yStartx12 = (float)sPoint.Y + _shapeInfo.Padding;
                    float arrowEnd = 5 * ZoomFactor;
                    // Left variants put the arrow strip at the left edge of the padded box, and
                    // right variants put it at the right edge.
                    bool left = _shapeInfo.Type == AbstractShape.ShapeType.PaddedLeft || _shapeInfo.Type == AbstractShape.ShapeType.ArrowEndLeft;

                    if (_shapeInfo.Type == AbstractShape.ShapeType.PaddedLeft || _shapeInfo.Type == AbstractShape.ShapeType.PaddedRight)
                    {
                        // With xStartx12 2, wx12 96 and arrowEnd 5, PaddedLeft spans x 7 to 98 and
                        // PaddedRight spans 2 to 93. Either way the width is wx12 - arrowEnd.
                        path.AddRectangle(left ? xStartx12 + arrowEnd : xStartx12, yStartx12, wx12 - arrowEnd, hx12);
                    }
                    else
                    {
                        // The triangle fills exactly the strip the padded rectangle leaves. With
                        // the numbers above, ArrowEndLeft has its base at 7 and tip at 2, and
                        // ArrowEndRight has its base at 93 and tip at 98.
                        float baseX = left ? xStartx12 + arrowEnd : xStartx12 + wx12 - arrowEnd;
                        float tipX = left ? xStartx12 : xStartx12 + wx12;
                        path.AddLine(baseX, yStartx12, tipX, yStartx12 + hx12 / 2);
                        path.AddLine(tipX, yStartx12 + hx12 / 2, baseX, yStartx12 + hx12);
                        path.AddLine(baseX, yStartx12 + hx12, baseX, yStartx12);
                    }

                    break;
                default:
                    // Each stored path point is moved into page space through GetPageLocation. The
                    // resulting array keeps the same index as PathData.Types, which gives each
                    // point its segment kind.
                    PointF[] points = new PointF[_shapeInfo.ShapePath.PathData.Points.Length];
                    for (int i = 0; i < _shapeInfo.ShapePath.PathData.Points.Length; i++)
                    {
                        PointF p = GetPageLocation(_shapeInfo.ShapePath.PathData.Points[i]).ToPointF();
                        points[i] = p;
                    }
                    // Replaces the empty path created above, so nothing from earlier in Draw
                    // carries over.
                    path = XDrawingExtension.ToXGraphicsPath(points, _shapeInfo.ShapePath.PathData.Types);
                    break;
            }

            // Both ends of the gradient use the same color, so the brush paints a solid foreground
            // color. The other brushes below follow the same pattern.
            XBrush fgBrush = new XLinearGradientBrush(sPoint, ePoint, _shapeInfo.ForegroundColor.ToXColor(), _shapeInfo.ForegroundColor.ToXColor());

            // only have a background brush when we're not using the fill colors
            XBrush bgBrush = null;
            XBrush fiBrush = null;
            // The background rectangle starts at sPoint and uses the shape's Width and Height. It
            // is drawn before the path so the shape paints over it.
            if (_shapeInfo.BackgroundColor != Color.Transparent)
                bgBrush = new XLinearGradientBrush(sPoint, ePoint, _shapeInfo.BackgroundColor.ToXColor(), _shapeInfo.BackgroundColor.ToXColor());
            // A fill gradient needs both fill colors set. If either is Transparent, the path is
            // filled with the foreground brush instead.
            if (_shapeInfo.FillColor1 != Color.Transparent && _shapeInfo.FillColor2 != Color.Transparent)
                fiBrush = new XLinearGradientBrush(sPoint, ePoint, _shapeInfo.FillColor1.ToXColor(), _shapeInfo.FillColor2.ToXColor());

            // if we have a background color, draw a full size rectangle in that color
            if (bgBrush != null)
                gfx.DrawRectangle(bgBrush, sPoint.X, sPoint.Y, _shapeInfo.Width, _shapeInfo.Height);

            // if we have a fill color, draw the shape with that gradiant,
            // otherwise, draw the shape with the line color/width
            if (fiBrush != null)
                gfx.DrawPath(fiBrush, path);
            else
                gfx.DrawPath(fgBrush, path);

            // draw a border around the shape?
            if (_shapeInfo.Border != null && !_shapeInfo.Border.IsNone)
            {
                // The border uses the same path and is drawn after the fill, so the outline stays
                // visible on top. Its width is Border.Size.
                XPen pen = new XPen(_shapeInfo.Border.Color.ToXColor(), _shapeInfo.Border.Size);
                gfx.DrawPath(pen, path);
            }
        }
        #endregion
    }
}
