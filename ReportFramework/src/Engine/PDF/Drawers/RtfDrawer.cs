/*
 * Renders an AbstractRtf into PDF by laying its RtfText out again at the element's X and Y, using
 * the settings held by its RtfHelper. Each resulting label is then handed to a LabelDrawer at its
 * computed coordinate.
 */
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;

using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.PDF.Templates;
using System.Drawing;
using ReportFramework.Utils;

namespace ReportFramework.Engine.PDF.Drawers
{
    public class RtfDrawer : PDFReportDrawer
    {
        private AbstractRtf _rtfInfo;

        public RtfDrawer(AbstractRtf rtfInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _rtfInfo = rtfInfo;
        }
        public RtfDrawer(AbstractRtf rtfInfo, IReportInfo reportInfo, PDFReportPage page)
            : base(reportInfo, page)
        {
            _rtfInfo = rtfInfo;
        }

        #region Destructor
        ~RtfDrawer()
        {
            _rtfInfo = null;
        }
        #endregion

        public override void Draw()
        {
            // CloneWith recomputes the coordinates from the current text and position; the
            // helper's own cached coordinates are not drawn.
            var rtf = _rtfInfo.RtfHelper.CloneWith(_rtfInfo.RtfText, _rtfInfo.X, _rtfInfo.Y);
            var coordinates = rtf.Coordinates;
            // An empty layout draws nothing.
            if (coordinates.Count < 1)
            {
                return;
            }
            new Parallel<AbstractRtfLabelCoordinate>(false)
                .Foreach(coordinates, delegate(AbstractRtfLabelCoordinate coordItem)
                                            {
                                                // The LabelInfo objects belong to the cloned
                                                // helper's coordinates and are changed in place
                                                // before drawing.
                                                var labelInfo = coordItem.LabelInfo;
                                                // Every label's alignment is replaced with this
                                                // fixed value, whatever the layout produced.
                                                labelInfo.TextAlignment = new ReportFramework.Engine.Abstraction.Styles.Alignment(96);
                                                labelInfo.Location = new PointF(coordItem.X, coordItem.Y);
                                                // The drawer is built without a page, using the
                                                // constructor that takes only the label and report
                                                // info.
                                                var drawer = new LabelDrawer(labelInfo, ReportInfo);
                                                drawer.Draw();
                                            }
                );
        }
    }
}
