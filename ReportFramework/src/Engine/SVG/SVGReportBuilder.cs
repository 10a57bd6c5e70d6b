/*
 * Builds SVG reports: each constructor wraps an SVGReportTemplate in an SVGReportInfo handed to
 * the base builder, BuildReport draws the given components, and Save and SvgSource read the
 * template's pages back. Save and SvgSource cast ReportInfo.ReportObject to SVGReportTemplate, so
 * they expect the template passed in at construction to be what that property holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using ReportFramework.Engine.SVG.Drawers;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.SVG.Templates;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;

namespace ReportFramework.Engine.SVG
{
    public class SVGReportBuilder : AbstractReportBuilder
    {
        #region constructors

        public SVGReportBuilder(SVGReportTemplate reportTemplate):
            base(new SVGReportInfo(reportTemplate))
		{
            
		}

        /// <summary>
        /// Overloads without a margins argument use zero margins on all four sides.
        /// </summary>
        public SVGReportBuilder(SizeF pageSize, bool isLandscape)
            : base(new SVGReportInfo(new SVGReportTemplate(pageSize, new Margins(0, 0, 0, 0), isLandscape)))
        {
        }

        public SVGReportBuilder(SizeF pageSize, Color backColor, bool isLandscape)
            : base(new SVGReportInfo(new SVGReportTemplate(pageSize, new Margins(0, 0, 0, 0), backColor, isLandscape)))
        {            
        }

        public SVGReportBuilder(SizeF pageSize, Margins pageMargins, bool isLandscape)
            : base(new SVGReportInfo(new SVGReportTemplate(pageSize, pageMargins, isLandscape)))
        {
        }

        public SVGReportBuilder(SizeF pageSize, Margins pageMargins, Color backColor, bool isLandscape)
            : base(new SVGReportInfo(new SVGReportTemplate(pageSize, pageMargins, backColor, isLandscape)))
        {
        }

        ~SVGReportBuilder()
        {
        }

        #endregion

        #region methods

        public override void BuildReport(List<AbstractComponent> componentList)
        {
            new Utils.Parallel<AbstractComponent>().Foreach(componentList, (component) =>
            {
                // The cast throws InvalidCastException if CreateDrawer returns a drawer that is
                // not an SVGReportDrawer.
                SVGReportDrawer drawer = (SVGReportDrawer)CreateDrawer(component);
                 drawer.Draw();
            });
        }

        public void Save(string baseName)
        {
            var page = (SVGReportTemplate)this.ReportInfo.ReportObject;
            int npages = page.Pages.Count;
            for (int i = 0; i < npages; i++)
            {
                // File names are baseName plus the zero-based page index plus ".svg": baseName
                // "out" with two pages writes out0.svg and out1.svg.
                var sFile = string.Format("{0}{1}.svg", baseName, i);
                page.Pages[i].Save(sFile);
            }                     
        }

        public string[] SvgSource()
        {
            var page = (SVGReportTemplate)this.ReportInfo.ReportObject;
            // One string per page, in page order; an empty array when the template holds no pages.
            return page.Pages.Select(x => x.SVGSource).ToArray();
        }
        #endregion

    }
}
