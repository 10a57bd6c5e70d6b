/*
 * Renders table components to SVG markup strings by overriding the two component hooks of
 * BaseTableRenderer<string>; each component is built into its own SVGReportBuilder sized to the
 * zoomed area.
 */
using FascicleRenderer.Infos;
using ReportFramework.Engine.SVG;
using RendererLib.Renderers;
using RendererLib.Renderers.Utils;
using RendererLib.TableMapping;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using Velberel.Utils.Fonts;
using System.Drawing;

namespace FascicleRenderer.CD.Renderer
{
    public class SVGTableRenderer:BaseTableRenderer<string>
    {
        public SVGTableRenderer(FascicleRenderer fascicleRenderer, Quadro table, TableRendererInfo info):base(fascicleRenderer,table,info)
        {

        }

        /// <summary>
        /// Null comes back for a null component or when either dimension is zero or negative;
        /// otherwise the builder area is size times zoomFactor (100x50 at zoom 2 gives 200x100),
        /// and only the first string from SvgSource is returned.
        /// </summary>
        protected override string RenderComponent(AbstractComponent comp, SizeF size, float zoomFactor)
        {
            if (comp == null)
                return null;

            SVGReportBuilder builder = null;
            builder = new SVGReportBuilder(new SizeF(size.Width*zoomFactor, size.Height*zoomFactor), true);
            if (size.Width > 0 && size.Height > 0)
            {
                builder.BuildReport(zoomFactor, comp);
                return builder.SvgSource()[0];
            }
            return null;
        }

        /// <summary>
        /// Nothing is measured here: size and zoomFactor are ignored and the component's own Size
        /// is returned.
        /// </summary>
        protected override SizeF RenderComponentWithGraphic(AbstractComponent comp, SizeF size, float zoomFactor)
        {
            return comp.Size;
        }
    }
}
