/*
 * Renders an AbstractShape as one SVG path element on an SVG report page. Draw first builds a
 * GraphicsPath in page coordinates. For most shape types it uses fixed geometry derived from the
 * mapped size, the padding and ZoomFactor; for any other type it maps the points of the shape's
 * own ShapePath. ConvetGraphicsPathToString then turns the path points into SVG path commands.
 * Draw wraps those commands with a fill, optional gradient definitions and a stroke, and appends
 * the markup to the page that GetPage returns for the shape's location and height.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing.Drawing2D;
using ReportFramework.Utils;
using System.Drawing;
using ReportFramework.Engine.SVG.Templates;
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.SVG.Drawers
{
    /// <summary>
    /// ShapeDrawer is the drawer of Shape Component.
    /// </summary>
    public class ShapeDrawer : SVGReportDrawer
    {
        #region Declarations
        /// <summary>
        /// The shape being drawn; its Type selects the geometry branch in Draw.
        /// </summary>
        private AbstractShape _shapeInfo;
        #endregion

        #region constructors
        public ShapeDrawer(AbstractShape shapeInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _shapeInfo = shapeInfo;
        }

        public ShapeDrawer(AbstractShape shapeInfo, IReportInfo reportInfo, SVGReportPage page)
            : base(reportInfo,page)
        {
            _shapeInfo = shapeInfo;
        }

        ~ShapeDrawer()
        {
            _shapeInfo = null;
        }
        #endregion

        #region Interface ReportFramework.Engine.IDrawComponent Members

        public override void Draw()
        {
            // Four Bezier points shared by the two curve-band cases: a start point, two control
            // points and an end point.
            PointF[] _beiserrCurPoints = new PointF[4];
            GraphicsPath xPath = new GraphicsPath();
            var page = GetPage(this._shapeInfo.Location, this._shapeInfo.Height);

            // All fixed-geometry cases below work from this mapped size and location, not from the
            // raw component values, except where LeftTopTriangle reads Width and Height directly.
            SizeF sizeObj = GetObjectSize(_shapeInfo.Size);
            PointF objLocationInPage = GetPageLocation(_shapeInfo.Location);

            // Bottom-right corner of the mapped box. For a location of (10, 20) and a size of (30,
            // 40) it is (40, 60).
            PointF objRightBottom = new PointF(
                objLocationInPage.X + sizeObj.Width, objLocationInPage.Y + sizeObj.Height);

            switch (_shapeInfo.Type)
            {
                case AbstractShape.ShapeType.ArrowUp:

                    {
                        // Horizontal centre of the box, for example (40 - 10) / 2 + 10 = 25. The
                        // triangle has its tip at the top centre and its base along the bottom
                        // edge.
                        float xMiddle = ((objRightBottom.X - objLocationInPage.X) / 2.0f + objLocationInPage.X);

                        xPath.AddLine(objLocationInPage.X, objRightBottom.Y, xMiddle, objLocationInPage.Y);
                        xPath.AddLine(xMiddle, objLocationInPage.Y, objRightBottom.X, objRightBottom.Y);
                        xPath.AddLine(objRightBottom.X, objRightBottom.Y, objLocationInPage.X, objRightBottom.Y);

                        break;
                    }

                case AbstractShape.ShapeType.ArrowDown:

                    {
                        // Mirror of ArrowUp: the tip sits at the bottom centre and the base runs
                        // along the top edge.
                        float xMiddle = ((objRightBottom.X - objLocationInPage.X) / 2.0f + objLocationInPage.X);

                        xPath.AddLine(objLocationInPage.X, objLocationInPage.Y, xMiddle, objRightBottom.Y);
                        xPath.AddLine(xMiddle, objRightBottom.Y, objRightBottom.X, objLocationInPage.Y);
                        xPath.AddLine(objRightBottom.X, objLocationInPage.Y, objLocationInPage.X, objLocationInPage.Y);

                        break;
                    }

                case AbstractShape.ShapeType.Star:

                    {
                        // The star is drawn inside the box shrunk by Padding on every side. A size
                        // of 100x90 with a padding of 5 gives w = 90 and h = 80, starting at the
                        // location plus 5.
                        float h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        float w = (sizeObj.Width - this._shapeInfo.Padding * 2);
                        float x = objLocationInPage.X + _shapeInfo.Padding;
                        float y = objLocationInPage.Y + _shapeInfo.Padding;

                        float cy = h / 3;
                        float cx = w / 3;

                        float halfh = h / 2;
                        float halfw = w / 2;


                        // With w = 90, h = 80 and x = y = 0 the points are: tip p1 (45, 0); arms
                        // p4 (0, 26.7) and p5 (90, 26.7); inner points p2 (30, 26.7) and p3 (60,
                        // 26.7); p6 (25.7, 48) and p7 (64.3, 48); feet p8 (15, 80) and p9 (75,
                        // 80); and the notch between the feet, p10 (45, 62.2).
                        PointF p1 = new PointF(x + halfw, y + 0);
                        PointF p2 = new PointF(x + cx, y + cy);
                        PointF p3 = new PointF(x + (w - cx), y + cy);
                        PointF p4 = new PointF(x + 0, y + cy);
                        PointF p5 = new PointF(x + w, y + cy);

                        PointF p6 = new PointF(x + w / 3.5f, y + (h - (h / 2.5f)));
                        PointF p7 = new PointF(x + (w - (w / 3.5f)), y + (h - (h / 2.5f)));
                        PointF p8 = new PointF(x + w / 6, y + h);
                        PointF p9 = new PointF(x + (w - (w / 6)), y + h);

                        PointF p10 = new PointF(x + halfw, y + (h - (h / 4.5f)));

                        // Consecutive lines join into one figure. The outline goes down the left
                        // side from the top tip to the bottom notch, then back up the right side
                        // to p1.
                        xPath.AddLine(p1, p2);
                        xPath.AddLine(p2, p4);
                        xPath.AddLine(p4, p6);
                        xPath.AddLine(p6, p8);
                        xPath.AddLine(p8, p10);
                        xPath.AddLine(p10, p9);
                        xPath.AddLine(p9, p7);
                        xPath.AddLine(p7, p5);
                        xPath.AddLine(p5, p3);
                        xPath.AddLine(p3, p1);
                    }

                    break;

                case AbstractShape.ShapeType.LeftFillArrow:

                    {
                        float h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        float w = (sizeObj.Width - this._shapeInfo.Padding * 2);
                        float x = objLocationInPage.X + _shapeInfo.Padding;
                        float y = objLocationInPage.Y + _shapeInfo.Padding;
                        float halfh = h / 2;

                        // The left half of the padded box with a pointed right edge. The point p3
                        // juts 5 * ZoomFactor beyond the half-width line at mid-height. With x = y
                        // = 0, w = 100, h = 20 and a zoom of 1, the points are (0,0), (50,0),
                        // (55,10), (50,20), (0,20).
                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x + (w / 2), y);
                        PointF p3 = new PointF(p2.X + (5 * this.ZoomFactor), y + halfh);
                        PointF p4 = new PointF(p2.X, y + h);
                        PointF p5 = new PointF(x, y + h);

                        xPath.AddLine(p1, p2);
                        xPath.AddLine(p2, p3);
                        xPath.AddLine(p3, p4);
                        xPath.AddLine(p4, p5);
                        xPath.AddLine(p5, p1);
                    }


                    break;

                case AbstractShape.ShapeType.RightFillArrow:
                    {
                        float h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        float w = (sizeObj.Width - this._shapeInfo.Padding * 2);
                        // The start x is the location plus the padded width minus the padding, and
                        // the outline is built leftward from there. With padding 0 and w = 100 the
                        // points are (100,0), (50,0), (45,10), (50,20), (100,20).
                        float x = objLocationInPage.X + w - _shapeInfo.Padding;
                        float y = objLocationInPage.Y + _shapeInfo.Padding;
                        float halfh = h / 2;

                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x - (w / 2), y);
                        PointF p3 = new PointF(p2.X - (5 * this.ZoomFactor), y + halfh);
                        PointF p4 = new PointF(p2.X, y + h);
                        PointF p5 = new PointF(x, y + h);

                        xPath.AddLine(p1, p2);
                        xPath.AddLine(p2, p3);
                        xPath.AddLine(p3, p4);
                        xPath.AddLine(p4, p5);
                        xPath.AddLine(p5, p1);
                    }
                    break;

                case AbstractShape.ShapeType.LeftBrokenRect:

                    {
                        float h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        float w = (sizeObj.Width - this._shapeInfo.Padding * 2);
                        float x = objLocationInPage.X + _shapeInfo.Padding;
                        float y = objLocationInPage.Y + _shapeInfo.Padding;
                        float halfh = h / 2;

                        // Covers only the top half of the padded box: from the left edge to a
                        // third of the width along the top. The slanted edge then runs back 5 *
                        // ZoomFactor toward the left as it drops to mid-height.
                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x + (w / 3), y);
                        PointF p3 = new PointF(p2.X - (5 * this.ZoomFactor), y + halfh);
                        PointF p4 = new PointF(x, y + halfh);


                        xPath.AddLine(p1, p2);
                        xPath.AddLine(p2, p3);
                        xPath.AddLine(p3, p4);
                        xPath.AddLine(p4, p1);
                    }

                    break;
                case AbstractShape.ShapeType.RightBrokenRect:
                    {
                        float h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        float w = (sizeObj.Width - this._shapeInfo.Padding * 2);
                        // Mirror of LeftBrokenRect. It is anchored at the right, spans a third of
                        // the width leftward along the top, and its slanted edge moves 5 *
                        // ZoomFactor toward the right edge at mid-height.
                        float x = objLocationInPage.X + w - _shapeInfo.Padding;
                        float y = objLocationInPage.Y + _shapeInfo.Padding;
                        float halfh = h / 2;

                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x - (w / 3.0f), y);
                        PointF p3 = new PointF(p2.X + (5 * this.ZoomFactor), y + halfh);
                        PointF p4 = new PointF(x, y + halfh);


                        xPath.AddLine(p1, p2);
                        xPath.AddLine(p2, p3);
                        xPath.AddLine(p3, p4);
                        xPath.AddLine(p4, p1);
                    }

                    break;

                case AbstractShape.ShapeType.LeftTopTriangle:

                    {
                        float h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        float w = sizeObj.Width;
                        float x = objLocationInPage.X - _shapeInfo.Padding;
                        float y = objLocationInPage.Y + _shapeInfo.Padding;
                        float halfh = h / 2;
                        float halfw = w / 2;

                        // A right triangle with its square corner at top-left. Its legs use the
                        // shape's own Width and Height, not the mapped sizeObj, and x is shifted
                        // left by the padding.
                        PointF p1 = new PointF(x, y);
                        PointF p2 = new PointF(x + _shapeInfo.Width, y);
                        PointF p3 = new PointF(x, y + _shapeInfo.Height);


                        xPath.AddLine(p1, p2);
                        xPath.AddLine(p2, p3);
                        xPath.AddLine(p3, p1);

                    }

                    break;

                case AbstractShape.ShapeType.CurveBandLeft:

                    {
                        var h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        var w = (sizeObj.Width - this._shapeInfo.Padding * 2);
                        var x = objLocationInPage.X - _shapeInfo.Padding;
                        // The top edge is raised by 0.1 * ZoomFactor relative to the padded top.
                        var y = objLocationInPage.Y + _shapeInfo.Padding - 0.1f * this.ZoomFactor;


                        // Fixed sizes scaled by zoom. At a zoom of 1 the band is full height for
                        // its first 132 units, then drops 11 units over a horizontal run of 11
                        // units.
                        var one = 132 * ZoomFactor; //width
                        var two = 11 * ZoomFactor; //height
                        var three = 11 * ZoomFactor;//distance

                        var p1 = new PointF(x + one, y);
                        var p2 = new PointF(x, y);
                        var p3 = new PointF(x, y + h);
                        var p4 = new PointF(x + w, y + h);//H+W
                        var p5 = new PointF(x + w, y + two);
                        var p6 = new PointF(x + one + three, y + two);
                        // The curve runs from the top of the step at (x + 132, y) to its foot at
                        // (x + 143, y + 11), with two control points between them.
                        _beiserrCurPoints[0] = new PointF(x + one, y);
                        _beiserrCurPoints[1] = new PointF(x + one + (7f * ZoomFactor), y + (3.3f * ZoomFactor));
                        _beiserrCurPoints[2] = new PointF(x + one + (4.6f * ZoomFactor), y + two - (1.4f * ZoomFactor));
                        _beiserrCurPoints[3] = new PointF(x + one + three, y + two);

                        xPath.AddLine(p1, p2);
                        xPath.AddLine(p2, p3);
                        xPath.AddLine(p3, p4);
                        xPath.AddLine(p4, p5);
                        xPath.AddLine(p5, p6);
                        // The points are passed in reverse order so the curve starts at p6, where
                        // the last line ends, and finishes at p1, where the outline began.
                        xPath.AddBezier(_beiserrCurPoints[3], _beiserrCurPoints[2],
                            _beiserrCurPoints[1], _beiserrCurPoints[0]);
                    }
                    break;

                case AbstractShape.ShapeType.CurveBandRight:

                    {
                        var h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        var w = (sizeObj.Width - this._shapeInfo.Padding * 2);
                        var x = objLocationInPage.X - _shapeInfo.Padding;
                        var y = objLocationInPage.Y + _shapeInfo.Padding;

                        var two = 11 * ZoomFactor;
                        var three = 11 * ZoomFactor;
                        // The full-height part sits at the right and is 132 * ZoomFactor wide.
                        // With w = 300 and a zoom of 1, four = 300 - 132 - 11 = 157, so the left
                        // part stops 11 units above the bottom up to x = 157 and curves down to
                        // the bottom at x = 168.
                        var four = w - 132 * ZoomFactor - three;

                        var p1 = new PointF(x + four + three, y + h);
                        var p2 = new PointF(x + w, y + h);
                        var p3 = new PointF(x + w, y);
                        var p4 = new PointF(x, y);
                        var p5 = new PointF(x, y + h - two);
                        var p6 = new PointF(x + four, y + h - two);

                        _beiserrCurPoints[0] = new PointF(x + four, y + h - two);
                        _beiserrCurPoints[1] = new PointF(x + four + (7f * ZoomFactor), y + h - two + (0.7f * ZoomFactor));
                        _beiserrCurPoints[2] = new PointF(x + four + (5.8F * ZoomFactor), y + h - (1.7f * ZoomFactor));
                        _beiserrCurPoints[3] = new PointF(x + four + three, y + h);


                        xPath.AddLine(p1, p2);
                        xPath.AddLine(p2, p3);
                        xPath.AddLine(p3, p4);
                        xPath.AddLine(p4, p5);
                        xPath.AddLine(p5, p6);
                        // Here the first Bezier point equals p6, so the points go in order, ending
                        // at p1 to close the step.
                        xPath.AddBezier(_beiserrCurPoints[0], _beiserrCurPoints[1],
                             _beiserrCurPoints[2], _beiserrCurPoints[3]);
                    }
                    break;

                case AbstractShape.ShapeType.ArrowLeft:

                    {
                        // Vertical centre of the box. The tip sits at the left middle and the base
                        // runs along the right edge.
                        float yMiddle = ((objRightBottom.Y - objLocationInPage.Y) / 2.0f + objLocationInPage.Y);

                        xPath.AddLine(objRightBottom.X, objLocationInPage.Y, objLocationInPage.X, yMiddle);
                        xPath.AddLine(objLocationInPage.X, yMiddle, objRightBottom.X, objRightBottom.Y);
                        xPath.AddLine(objRightBottom.X, objRightBottom.Y, objRightBottom.X, objLocationInPage.Y);

                        break;
                    }

                case AbstractShape.ShapeType.Circle:
                    // The ellipse fills the padded box and is a circle only when that box is
                    // square. AddEllipse stores it as Bezier segments, which the converter writes
                    // as C commands.
                    xPath.AddEllipse(objLocationInPage.X + _shapeInfo.Padding, objLocationInPage.Y + _shapeInfo.Padding,
                        sizeObj.Width - _shapeInfo.Padding * 2, sizeObj.Height - _shapeInfo.Padding * 2);
                    break;

                case AbstractShape.ShapeType.PaddedLeft:
                case AbstractShape.ShapeType.PaddedRight:
                case AbstractShape.ShapeType.ArrowEndLeft:
                case AbstractShape.ShapeType.ArrowEndRight:

                    {
                        // the band leaves, on its side, the room of the arrow end that the other shape of the pair fills
                        float h = (sizeObj.Height - this._shapeInfo.Padding * 2);
                        float w = (sizeObj.Width - this._shapeInfo.Padding * 2);
                        float x = objLocationInPage.X + _shapeInfo.Padding;
                        float y = objLocationInPage.Y + _shapeInfo.Padding;
                        // The same 5 * ZoomFactor jut the fill arrows use.
                        float arrowEnd = 5 * this.ZoomFactor;
                        // The Left variants keep the arrow room on the left side; the Right
                        // variants keep it on the right.
                        bool left = _shapeInfo.Type == AbstractShape.ShapeType.PaddedLeft || _shapeInfo.Type == AbstractShape.ShapeType.ArrowEndLeft;

                        if (_shapeInfo.Type == AbstractShape.ShapeType.PaddedLeft || _shapeInfo.Type == AbstractShape.ShapeType.PaddedRight)
                        {
                            // With x = 0, w = 100 and a zoom of 1, PaddedLeft spans 5 to 100 and
                            // PaddedRight spans 0 to 95, both at full padded height.
                            xPath.AddRectangle(new RectangleF(left ? x + arrowEnd : x, y, w - arrowEnd, h));
                        }
                        else
                        {
                            // The triangle's base is the vertical line arrowEnd in from the edge,
                            // and its tip is on the edge itself at mid-height. For ArrowEndLeft
                            // with x = 0 and h = 20, the base is at x = 5 and the tip is at (0,
                            // 10).
                            float baseX = left ? x + arrowEnd : x + w - arrowEnd;
                            float tipX = left ? x : x + w;
                            xPath.AddLine(baseX, y, tipX, y + h / 2);
                            xPath.AddLine(tipX, y + h / 2, baseX, y + h);
                            xPath.AddLine(baseX, y + h, baseX, y);
                        }
                    }
                    break;

                default:

                    {
                        // Any other type uses its stored path. Each point goes through
                        // GetPageLocation, while the point types are reused unchanged so curves
                        // and figure markers carry over. This replaces the path created at the top
                        // of Draw.
                        var pointfs = new PointF[_shapeInfo.ShapePath.PathData.Points.Length];
                        for (int i = 0; i < _shapeInfo.ShapePath.PathData.Points.Length; i++)
                        {
                            PointF point = GetPageLocation(_shapeInfo.ShapePath.PathData.Points[i]);
                            pointfs[i] = point;
                        }
                        xPath = new GraphicsPath(pointfs, _shapeInfo.ShapePath.PathData.Types);
                    }
                    break;
            }


            //Convert GraphicsPath to SVG path commands
            var strPath = ConvetGraphicsPathToString(xPath);

            //Create svg info
            StringBuilder sb = new StringBuilder();
            // The element is opened here, the attributes below are appended to it, and it is
            // closed only after the stroke attribute.
            sb.AppendFormat("<path d=\"{0}\"", strPath);
            // A gradient is used only when both fill colours are non-transparent. Otherwise a
            // non-transparent background gives a solid fill. With neither, no fill attribute is
            // written and the SVG default fill applies.
            if (_shapeInfo.FillColor1 != Color.Transparent && _shapeInfo.FillColor2 != Color.Transparent)
            {
                // shapes without a name share the id only when they share the colours
                var gradID = string.Format("grad{0}{1}{2}", _shapeInfo.Name, _shapeInfo.FillColor1.ToHex(), _shapeInfo.FillColor2.ToHex()).Replace("#", "");
                // The id is referenced as url(#id) below, so any '#' that ToHex puts in it is
                // removed.
                StringBuilder gradSb = new StringBuilder();
                gradSb.Append("<defs>");
                // The gradient is horizontal: y stays at 0% while x goes from 0% to 100%, so
                // FillColor1 is at the left and FillColor2 at the right.
                gradSb.AppendFormat("<linearGradient id=\"{0}\" x1=\"0%\" y1=\"0%\" x2=\"100%\" y2=\"0%\">", gradID);
                gradSb.AppendFormat("<stop offset=\"0%\" style=\"stop-color:{0};stop-opacity:1\" />", _shapeInfo.FillColor1.ToHex());
                gradSb.AppendFormat("<stop offset=\"100%\" style=\"stop-color:{0};stop-opacity:1\" />", _shapeInfo.FillColor2.ToHex());
                gradSb.Append("</linearGradient>");
                gradSb.Append("</defs>");
                // The defs block is appended to the page as its own entry before the path that
                // refers to it.
                page.AppendSvg(gradSb);
                sb.AppendFormat(" fill=\"url(#{0})\"", gradID);
            }
            else if(_shapeInfo.BackgroundColor != Color.Transparent)
            {
                sb.AppendFormat(" fill=\"{0}\"", _shapeInfo.BackgroundColor.ToHex());
            }
            // A stroke is written only when a border exists and is not marked none, with its size
            // passed through GetSvgUnitValue.
            if (_shapeInfo.Border != null && !_shapeInfo.Border.IsNone)
            {
                sb.AppendFormat(" stroke=\"{0}\" stroke-width=\"{1}\"", _shapeInfo.Border.Color.ToHex(), GetSvgUnitValue(_shapeInfo.Border.Size));
            }
            
            sb.AppendFormat("></path>");
            page.AppendSvg(sb.ToString());
            
        }

        /// <summary>
        /// Writes the first point as M. Bezier points are written in groups of three after one C,
        /// and every other point is written as L. The result always ends with Z, so the path is
        /// closed and fillable even when the last segment does not return to the start.
        /// </summary>
        string ConvetGraphicsPathToString(GraphicsPath xPath)
        {
            StringBuilder strPath = new StringBuilder();
            PathData data = xPath.PathData;
            // Counts Bezier points over the whole path, so a new C is written on the 1st, 4th, 7th
            // and so on. Three points (1,2), (3,4) and (5,6) after M0 0 give "M0 0C1 2 3 4 5 6".
            int curvePoints = 0;
            for (int i = 0; i < data.Points.Length; i++)
            {
                PointF p = data.Points[i];

                if (i == 0)
                {
                    strPath.AppendFormat("M{0} {1}", GetSvgUnitValue(p.X), GetSvgUnitValue(p.Y));
                }
                else if ((data.Types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Bezier)
                {
                    // a cubic Bezier segment takes three points after one "C"
                    strPath.AppendFormat("{0}{1} {2}", curvePoints++ % 3 == 0 ? "C" : " ", GetSvgUnitValue(p.X), GetSvgUnitValue(p.Y));
                }
                else
                {
                    // Points of any non-Bezier type after the first, including those that start a
                    // new figure, are written as straight lines from the previous point.
                    strPath.AppendFormat("L{0} {1}", GetSvgUnitValue(p.X), GetSvgUnitValue(p.Y));
                }
            }
            strPath.Append(" Z");
            return strPath.ToString();
        }

        #endregion
    }
}
