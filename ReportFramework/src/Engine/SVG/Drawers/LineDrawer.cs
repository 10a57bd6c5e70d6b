/*
 * Writes an SVG line element for an AbstractLine and appends it to the page chosen from the line's
 * location and height. The end point follows the same rules as the other line drawers: vertical
 * adds the scaled height, horizontal adds the scaled width, and custom converts EndPoint. Any
 * other orientation produces a zero-length line. The stroke colour is written as hex.
 */
using System.Text;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SVG.Templates;

using ReportFramework.Utils;
using System.Drawing;

namespace ReportFramework.Engine.SVG.Drawers
{
    public class LineDrawer : SVGReportDrawer
    {
        private AbstractLine _lineInfo;

        public LineDrawer(AbstractLine lineInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _lineInfo = lineInfo;
        }
        public LineDrawer(AbstractLine lineInfo, IReportInfo reportInfo, SVGReportPage page)
            : base(reportInfo, page)
        {
            _lineInfo = lineInfo;
        }

        #region Destructor
        ~LineDrawer()
        {
            _lineInfo = null;
        }
        #endregion

        public override void Draw()
        {
            var page = GetPage(_lineInfo.Location, _lineInfo.Height);
            var location = GetPageLocation(_lineInfo.Location);
            // Start as the default end so an unmatched orientation yields x2 and y2 equal to x1
            // and y1.
            var endLocation = location;
            var size = GetObjectSize(_lineInfo.Size);

            if (_lineInfo.Direction == AbstractLine.Orientation.Vertical)
            {
                endLocation = new PointF(location.X, location.Y + size.Height);
            }
            else if (_lineInfo.Direction == AbstractLine.Orientation.Horizontal)
            {
                // For a start of (5, 40) and a scaled width of 100, the end is (105, 40).
                endLocation = new PointF(location.X + size.Width, endLocation.Y);
            }
            else if (_lineInfo.Direction == AbstractLine.Orientation.Custom)
            {
                // EndPoint goes through the same page conversion as the start, so both ends share
                // one coordinate space.
                endLocation = GetPageLocation(_lineInfo.EndPoint);
            }

            var sb = new StringBuilder();

            sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" ",
                GetSvgUnitValue(location.X), GetSvgUnitValue(location.Y), GetSvgUnitValue(endLocation.X),
                GetSvgUnitValue(endLocation.Y));

            sb.AppendFormat(" stroke=\"{0}\"", _lineInfo.Border.Color.ToHex());
            // The stroke width is Border.Size converted to SVG units, but it is not scaled by
            // GetObjectSize the way the line's length is.
            sb.AppendFormat(" stroke-width=\"{0}\"", GetSvgUnitValue(_lineInfo.Border.Size));

            sb.AppendFormat("></line>");

            // The element is passed as a string here, unlike the StringBuilder passed by the
            // gradient rectangle drawer.
            page.AppendSvg(sb.ToString());
        }
    }
}
