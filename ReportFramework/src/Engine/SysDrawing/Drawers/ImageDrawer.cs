using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SysDrawing.Templates;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class ImageDrawer : SDReportDrawer
    {
        private AbstractImage _imageInfo;

        public ImageDrawer(AbstractImage imageInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _imageInfo = imageInfo;
        }

        public ImageDrawer(AbstractImage imageInfo, IReportInfo reportInfo, SDReportPage page)
            : base(reportInfo, page)
        {
            _imageInfo = imageInfo;
        }

        ~ImageDrawer()
        {
            _imageInfo = null;
        }

        public override void Draw()
        {
            SDReportPage page = GetPage(_imageInfo.Location, _imageInfo.Height);
            PointF pageLocation = GetPageLocation(_imageInfo.Location);
            SizeF size = GetObjectSize(_imageInfo.NewSize ?? _imageInfo.Size);

            page.Graphics.DrawImage(_imageInfo.Image, new RectangleF(pageLocation, size));
        }
    }
}
