/*
 * Draws a filled and/or outlined rectangle on a PDF page with PdfSharp, using the position, size,
 * colours, border and optional corner radius of an AbstractRectangle. Draw gets the page and page
 * coordinates from the base drawer and builds a pen and a brush. It then paints either a plain
 * XRect or, when a radius is set, a path of four lines and four quarter arcs from
 * GetRoundRectPath, which is filled or stroked through the DrawRoundRect overloads.
 */
using System.Drawing;
using PdfSharp.Drawing;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.PDF.Utils;

namespace ReportFramework.Engine.PDF.Drawers
{
    public class RectangleDrawer : PDFReportDrawer
    {
        private AbstractRectangle _rectangleInfo;

        public RectangleDrawer(AbstractRectangle rectangleInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _rectangleInfo = rectangleInfo;
        }

         public RectangleDrawer(AbstractRectangle rectangleInfo, IReportInfo reportInfo ,PDFReportPage page)
            : base(reportInfo, page)
        {
            _rectangleInfo = rectangleInfo;
        }

        ~RectangleDrawer()
        {
            _rectangleInfo = null;
        }

        public override void Draw()
        {
            // The base drawer turns the component's report location into a page and into
            // coordinates on that page, and the XRect below uses those coordinates.
            PDFReportPage page = GetPage(_rectangleInfo.Location , _rectangleInfo.Height);
            XPen pen = new XPen(_rectangleInfo.Border.Color.ToXColor(), _rectangleInfo.Border.Size);
            XBrush brush = new XSolidBrush(_rectangleInfo.BackColor.ToXColor());

            XPoint pageLocation = GetPageLocation(_rectangleInfo.Location);
            XSize size = GetObjectSize(_rectangleInfo.Size);

            XRect rectF = new XRect(pageLocation, size);
            XGraphics g = page.Graphics;

            // Radius is nullable, so any non-null value, including 0, takes the path-based branch
            // and is cast to float. A transparent back colour skips the fill entirely.
            if (_rectangleInfo.Radius != null)
            {
                //FILL
                if (_rectangleInfo.BackColor != Color.Transparent)
                {
                    DrawRoundRect(g, brush, rectF, (float)_rectangleInfo.Radius);
                }

                //BORDER
                if (_rectangleInfo.Border.IsNone &&
                    _rectangleInfo.Border.Size > 0)
                {
                    DrawRoundRect(g, pen, rectF, (float)_rectangleInfo.Radius);
                }
            }
            else
            {
                // As in the rounded branch, the fill is painted before the border so the stroke is
                // not covered by it.
                if (_rectangleInfo.BackColor != Color.Transparent)
                {
                    g.DrawRectangle(brush, rectF);
                }

                if (_rectangleInfo.Border.IsNone &&
                    _rectangleInfo.Border.Size > 0)
                {
                    g.DrawRectangle(pen, rectF);
                }
            }
        }

        protected void DrawRoundRect(XGraphics g, XPen pen, XRect rect, float radius)
        {

            XGraphicsPath path = GetRoundRectPath(rect, radius);

            g.DrawPath(pen, path);
        }

        protected void DrawRoundRect(XGraphics g, XBrush brush, XRect rect, float radius)
        {
            XGraphicsPath path = GetRoundRectPath(rect, radius);

            g.DrawPath(brush, path);
        }

        /// <summary>
        /// The path is traced clockwise from the top edge, and each arc's bounding box is a square
        /// of side 2r in one corner. Angles are in degrees, with 0 at the right and 90 at the
        /// bottom. For X=0, Y=0, W=100, H=50, r=10, the top-right arc sits in the box (80,0,20,20)
        /// and sweeps from 270 to 360, and the bottom-right arc sits in (80,30,20,20) and sweeps
        /// from 0 to 90.
        /// </summary>
        protected XGraphicsPath GetRoundRectPath(XRect rect, float radius)
        {
            XGraphicsPath path = new XGraphicsPath();
           
            path.AddLine(rect.X + radius, rect.Y, rect.X + rect.Width - (radius * 2), rect.Y);
            path.AddArc(rect.X + rect.Width - (radius * 2), rect.Y, radius * 2, radius * 2, 270, 90);

            path.AddLine(rect.X + rect.Width, rect.Y + radius, rect.X + rect.Width, rect.Y + rect.Height - radius);
            path.AddArc(rect.X + rect.Width - (radius * 2), rect.Y + rect.Height - (radius * 2), radius * 2, radius * 2, 0, 90);

            path.AddLine(rect.X + rect.Width - (radius * 2), rect.Y + rect.Height, rect.X + radius, rect.Y + rect.Height);
            path.AddArc(rect.X, rect.Y + rect.Height - (radius * 2), radius * 2, radius * 2, 90, 90);

            path.AddLine(rect.X, rect.Y + rect.Height - radius, rect.X, rect.Y + radius);
            path.AddArc(rect.X, rect.Y, radius * 2, radius * 2, 180, 90);

            return path;
        }
    }
}
