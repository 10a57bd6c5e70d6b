/*
 * Turns report components into System.Drawing images for table rendering by laying each component
 * out in an SDReportBuilder whose page is the requested size multiplied by the zoom factor. One
 * method returns the first built image and the other returns only that image's pixel size. When
 * the base class supplies an external graphic, both methods hand it to the builder; otherwise the
 * builder is created without one.
 */
using ReportFramework.Engine.SysDrawing;
using ReportFramework.Engine.Abstraction;
using System.Drawing;
using FascicleRenderer.Infos;
using Velberel.TrainTable.Model;

namespace FascicleRenderer.CD.Renderer
{
    public class ImageTableRenderer : BaseTableRenderer<System.Drawing.Image>
    {
        public ImageTableRenderer(global::FascicleRenderer.FascicleRenderer fascicleRenderer, Quadro table, TableRendererInfo info) :
            base(fascicleRenderer, table, info)
        {
        }

        /// <summary>
        /// Returns null when comp is null or either side of size is zero or negative. For example,
        /// a 10 x 4 size at zoom 2 gives a 20 x 8 builder page, and the caller owns the image that
        /// comes back.
        /// </summary>
        protected override System.Drawing.Image RenderComponent(AbstractComponent comp, SizeF size, float zoomFactor)
        {
            System.Drawing.Image image = null;
            if (comp != null)
            {
                SDReportBuilder report = null;
                if (_externalGraphic == null)
                {
                    report = new SDReportBuilder(new SizeF(size.Width * zoomFactor, size.Height * zoomFactor), true);
                }
                else
                {
                    report = new SDReportBuilder(new SizeF(size.Width * zoomFactor, size.Height * zoomFactor), true, _externalGraphic);
                }
                // The builder is created before this size check, so a zero-sized request still
                // constructs one but never builds or returns an image.
                if (size.Width > 0 && size.Height > 0)
                {
                    report.BuildReport(zoomFactor, comp); 
                    image = report.BuildImages()[0];
                }
            }
            return image;
        }

        protected override SizeF RenderComponentWithGraphic(AbstractComponent comp, SizeF size, float zoomFactor)
        {
            SDReportBuilder report = null;
            if (_externalGraphic == null)
            {
                report = new SDReportBuilder(new SizeF(size.Width * zoomFactor, size.Height * zoomFactor), true);
            }
            else
            {
                report = new SDReportBuilder(new SizeF(size.Width * zoomFactor, size.Height * zoomFactor), true, _externalGraphic);
            }
            report.BuildReport(zoomFactor, comp);
            // The image exists only to be measured, so it is disposed here and only its Size
            // reaches the caller.
            using (System.Drawing.Image built = report.BuildImages()[0])
            {
                return built.Size;
            }
        }
    }
}
