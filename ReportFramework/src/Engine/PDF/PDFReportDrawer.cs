using System.Drawing;
using PdfSharp.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.PDF.Utils;

namespace ReportFramework.Engine.PDF
{
    /// <summary>
    /// Base of the PDF drawers: places components on the pages of a PDFReportTemplate.
    /// </summary>
    public abstract class PDFReportDrawer : AbstractDrawer
    {
        private PDFReportPage _reportPage = null;

        static PDFReportDrawer()
        {
            PdfFontResolver.Register();
        }

        public PDFReportDrawer(IReportInfo reportInfo) : base(reportInfo) { }

        public PDFReportDrawer(IReportInfo reportInfo, PDFReportPage reportPage)
            : base(reportInfo)
        {
            _reportPage = reportPage;
        }

        ~PDFReportDrawer()
        {
            _reportPage = null;
        }

        protected PDFReportPage GetPage(PointF location, float height)
        {
            PDFReportTemplate reportTemplate = ReportTemplate;
            int numberOfPage = (int)(location.Y * ZoomFactor / reportTemplate.PageSize.Height);

            return reportTemplate.GetPage(numberOfPage);
        }

        protected XPoint GetPageLocation(PointF location)
        {
            float templatePageHeight = ReportTemplate.PageSize.Height;
            int numberOfPage = (int)(location.Y * ZoomFactor / templatePageHeight);

            return new XPoint(location.X * ZoomFactor, (location.Y * ZoomFactor) - numberOfPage * templatePageHeight);
        }

        protected XSize GetObjectSize(SizeF size)
        {
            return new XSize(size.Width * ZoomFactor, size.Height * ZoomFactor);
        }

        protected XFont GetPageFont(XFont font)
        {
            return new XFont(font.Name, font.Size * ZoomFactor, font.Style, font.PdfOptions);
        }

        protected PDFReportDrawer CreateDrawer(AbstractComponent component, PDFReportPage page)
        {
            return (PDFReportDrawer)base.CreateDrawer(component, page);
        }

        public PDFReportTemplate ReportTemplate
        {
            get { return (PDFReportTemplate)this.ReportInfo.ReportObject; }
        }
    }
}
