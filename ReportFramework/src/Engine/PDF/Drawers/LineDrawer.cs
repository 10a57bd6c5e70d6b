/*
 * Draws an AbstractLine onto a PdfSharp page. It picks the page from the line's location and
 * height and converts the start point to page coordinates. The end point comes from the
 * orientation: vertical adds the scaled height, horizontal adds the scaled width, and custom
 * converts EndPoint the same way as the start. Any other orientation leaves the end equal to the
 * start.
 */
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using PdfSharp.Drawing;
using System.Drawing;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.PDF.Utils;

namespace ReportFramework.Engine.PDF.Drawers
{
    public class LineDrawer : PDFReportDrawer
    {
        private AbstractLine _lineInfo;

        public LineDrawer(AbstractLine lineInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _lineInfo = lineInfo;
        }
        public LineDrawer(AbstractLine lineInfo, IReportInfo reportInfo, PDFReportPage page)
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
            var graph = page.Graphics;
            var location = GetPageLocation(_lineInfo.Location);
            var endLocation = location;
            var size = GetObjectSize(_lineInfo.Size);

            if (_lineInfo.Direction == AbstractLine.Orientation.Vertical)
            {
                // For a start of (10, 20) and a scaled height of 30, the end is (10, 50).
                endLocation = new XPoint(location.X, location.Y + size.Height);
            }
            else if (_lineInfo.Direction == AbstractLine.Orientation.Horizontal)
            {
                // endLocation.Y still equals location.Y here, so the line stays horizontal.
                endLocation = new XPoint(location.X + size.Width, endLocation.Y);
            }
            else if (_lineInfo.Direction == AbstractLine.Orientation.Custom)
            {
                endLocation = GetPageLocation(_lineInfo.EndPoint);
            }
            // The pen width is Border.Size as given; unlike the location and size, it does not
            // pass through GetObjectSize.
            var pen = new XPen(_lineInfo.Border.Color.ToXColor(), _lineInfo.Border.Size);
            graph.DrawLine(pen, location, endLocation);
        }
    }
}
