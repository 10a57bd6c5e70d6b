/*
 * Writes a bitmap into an SVG page as an <image> element whose pixels are embedded inline as a
 * base64 PNG data URI. Draw gets the page and position from the base drawer, sizes the element,
 * builds the markup in a StringBuilder and appends the finished string to the page.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using ReportFramework.Engine.SVG.Templates;
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.SVG.Drawers
{
    public class ImageDrawer : SVGReportDrawer
    {
        private AbstractImage _imageInfo;
        public ImageDrawer(AbstractImage imageInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _imageInfo = imageInfo;
        }

        public ImageDrawer(AbstractImage imageInfo, IReportInfo reportInfo, SVGReportPage page)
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
            SVGReportPage page = GetPage(_imageInfo.Location , _imageInfo.Height);
            PointF pageLocation = GetPageLocation(_imageInfo.Location);

            // Without NewSize the element uses the bitmap's own pixel size directly, and only an
            // explicit NewSize goes through GetObjectSize.
            SizeF size = (SizeF)_imageInfo.Image.Size;
            if (_imageInfo.NewSize != null)
            {
                size = GetObjectSize((SizeF)_imageInfo.NewSize);
            }

            StringBuilder img = new StringBuilder();
            img.AppendFormat("<image x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\"", GetSvgUnitValue(pageLocation.X), GetSvgUnitValue(pageLocation.Y), GetSvgUnitValue(size.Width), GetSvgUnitValue(size.Height));
            // The bitmap is always re-encoded as PNG whatever its source format, so the data URI's
            // MIME type matches the bytes. Base64 makes the attribute about a third longer than
            // the encoded PNG.
            using (MemoryStream ms = new MemoryStream())
            {
                _imageInfo.Image.Save(ms, ImageFormat.Png);
                img.AppendFormat(" xlink:href=\"data:image/png;base64,{0}\"", Convert.ToBase64String(ms.ToArray()));
            }
            
            img.Append("></image>");

            page.AppendSvg(img.ToString());
        }
    }
}
