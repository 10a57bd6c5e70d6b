/*
 * Emits SVG for an AbstractGradientRectangle as a defs block holding a linearGradient, followed by
 * a rect filled with that gradient. The gradient runs left to right (x1 0% to x2 100%) from
 * BackColor1 to BackColor2, both fully opaque. The gradient id is "grad" followed by the element
 * Name, so two rectangles with the same Name produce the same id. The defs block is appended to
 * the page before the rect that refers to it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SVG.Templates;

using ReportFramework.Utils;
using System.Text;

namespace ReportFramework.Engine.SVG.Drawers
{
    class GradientRectangleDrawer : SVGReportDrawer
    {
        private AbstractGradientRectangle _rectangleInfo;

        public GradientRectangleDrawer(AbstractGradientRectangle rectangleInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _rectangleInfo = rectangleInfo;
        }
        public GradientRectangleDrawer(AbstractGradientRectangle rectangleInfo, IReportInfo reportInfo, SVGReportPage page)
            : base(reportInfo, page)
        {
            _rectangleInfo = rectangleInfo;
        }

        #region Destructor
        ~GradientRectangleDrawer()
        {
            _rectangleInfo = null;
        }
        #endregion

        public override void Draw()
        {
            var page = GetPage(_rectangleInfo.Location, _rectangleInfo.Height);
            var location = GetPageLocation(_rectangleInfo.Location);
            var size = GetObjectSize(_rectangleInfo.Size);
            // Built from the page-converted location and the scaled size, so its X, Width and
            // Height are already in page units.
            var rect = new RectangleF(location, size);
            var gradienName = string.Format("grad{0}", _rectangleInfo.Name);

            var sbDifs = new StringBuilder();
            sbDifs.Append("<defs>");
                // Horizontal gradient: only x changes between the two endpoints.
                sbDifs.AppendFormat("<linearGradient id=\"{0}\" x1=\"0%\" y1=\"0%\" x2=\"100%\" y2=\"0%\">", gradienName);
                    sbDifs.AppendFormat("<stop offset=\"0%\" style=\"stop-color:{0};stop-opacity:1\" />",
                        _rectangleInfo.BackColor1.ToHex());
                    sbDifs.AppendFormat("<stop offset=\"100%\" style=\"stop-color:{0};stop-opacity:1\" />",
                        _rectangleInfo.BackColor2.ToHex());
                sbDifs.Append("</linearGradient>");
            sbDifs.Append("</defs>");

            var sb = new StringBuilder();
		    // The y attribute takes location.Y, which is the same value as rect.Y.
		    sb.AppendFormat("<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" ",
                GetSvgUnitValue(rect.X), GetSvgUnitValue(location.Y), GetSvgUnitValue(rect.Width), GetSvgUnitValue(rect.Height));

            if (_rectangleInfo.Radius.HasValue)
            {
                // The radius is scaled by ZoomFactor here because it does not pass through
                // GetObjectSize; rx and ry share the same value.
                sb.AppendFormat(" rx=\"{0}\" ry=\"{0}\"", GetSvgUnitValue(_rectangleInfo.Radius.Value * ZoomFactor));
            }

            // Appended before the rect so the fill url below points at a gradient id that already
            // exists on the page.
            page.AppendSvg(sbDifs);
            
            sb.AppendFormat(" fill=\"url(#{0})\"", gradienName);

            if (_rectangleInfo.Border.IsNone && _rectangleInfo.Border.Size > 0)
            {
                sb.AppendFormat(" stroke=\"{0}\" stroke-width=\"{1}\"",
                    _rectangleInfo.Border.Color.ToHex(), GetSvgUnitValue(_rectangleInfo.Border.Size));
            }

            // Closes the opening tag and the element together; without the "<rect" closing, the
            // attributes above would stay unterminated.
            sb.AppendFormat("></rect>");

            page.AppendSvg(sb);
        }
    }
}
