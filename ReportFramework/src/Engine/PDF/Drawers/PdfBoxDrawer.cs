/*
 * Renders an AbstractPdfBox onto a PDF report page. It picks the page from the box's location and
 * height, turns the location into page coordinates, and draws the PDF form either scaled to
 * NewSize or at its natural size.
 */
using PdfSharp.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.PDF.Templates;

namespace ReportFramework.Engine.PDF.Drawers
{
    public class PdfBoxDrawer : PDFReportDrawer
    {
        private AbstractPdfBox _boxInfo;

        public PdfBoxDrawer(AbstractPdfBox boxInfo, IReportInfo reportInfo) : base (reportInfo)
        {
            _boxInfo = boxInfo;
        }

        public PdfBoxDrawer(AbstractPdfBox boxInfo, IReportInfo reportInfo, PDFReportPage page)
            : base(reportInfo, page)
        {
            _boxInfo = boxInfo;
        }

        ~PdfBoxDrawer()
        {
            _boxInfo = null;
        }

        public override void Draw()
        {
            // The height is passed along with the location, so the page is chosen for the whole
            // box and not just its top edge.
            PDFReportPage page = GetPage(_boxInfo.Location, _boxInfo.Height);

            XPoint location = GetPageLocation(_boxInfo.Location);

            XSize size;

            // A set NewSize goes through GetObjectSize and becomes an explicit width and height.
            // Otherwise DrawImage gets only the location and uses the form's own size.
            if (this._boxInfo.NewSize != null)
            {
                size = GetObjectSize(_boxInfo.NewSize.Value);

                page.Graphics.DrawImage(_boxInfo.Pdf, location.X, location.Y, size.Width, size.Height);
            }
            else
            {
                page.Graphics.DrawImage(_boxInfo.Pdf, location);
            }
        }
    }
}
