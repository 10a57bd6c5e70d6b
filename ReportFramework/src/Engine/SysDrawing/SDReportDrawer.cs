using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.SysDrawing.Templates;

namespace ReportFramework.Engine.SysDrawing
{
    /// <summary>
    /// Base of the System.Drawing drawers: places components on the bitmaps of an SDReportTemplate.
    /// </summary>
    public abstract class SDReportDrawer : AbstractDrawer
    {
        private SDReportPage _reportPage = null;

        public SDReportDrawer(IReportInfo reportInfo) : base(reportInfo) { }

        public SDReportDrawer(IReportInfo reportInfo, SDReportPage reportPage)
            : base(reportInfo)
        {
            _reportPage = reportPage;
        }

        ~SDReportDrawer()
        {
            _reportPage = null;
        }

        protected SDReportPage GetPage(PointF location, float height)
        {
            SDReportTemplate reportTemplate = ReportTemplate;
            int numberOfPage = (int)(location.Y * ZoomFactor / reportTemplate.PageSize.Height);

            return reportTemplate.GetPage(numberOfPage);
        }

        protected PointF GetPageLocation(PointF location)
        {
            float templatePageHeight = ReportTemplate.PageSize.Height;
            int numberOfPage = (int)(location.Y * ZoomFactor / templatePageHeight);

            return new PointF(location.X * ZoomFactor, (location.Y * ZoomFactor) - numberOfPage * templatePageHeight);
        }

        protected SizeF GetObjectSize(SizeF size)
        {
            return new SizeF(size.Width * ZoomFactor, size.Height * ZoomFactor);
        }

        /// <summary>
        /// The font at the scale of the page: its size counts in the units of the layout, as
        /// TextUtils measures it and the PDF and SVG engines draw it, and a unit is ZoomFactor pixels
        /// </summary>
        protected Font GetPageFont(Font font)
        {
            return new Font(font.FontFamily, font.Size * ZoomFactor, font.Style, GraphicsUnit.Pixel);
        }

        protected SDReportDrawer CreateDrawer(AbstractComponent component, SDReportPage page)
        {
            return (SDReportDrawer)base.CreateDrawer(component, page);
        }

        public SDReportTemplate ReportTemplate
        {
            get { return (SDReportTemplate)this.ReportInfo.ReportObject; }
        }
    }
}
