/*
 * Stands for a page break in SVG drawing: the constructors pass the report info and an optional
 * page to the base drawer, and Draw emits nothing.
 */
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.SVG.Drawers
{
    public class PageBreakDrawer : SVGReportDrawer
    {
        public PageBreakDrawer(AbstractPageBreak pageBreakInfo, IReportInfo reportInfo)
            : base( reportInfo )
        {
        }

        public PageBreakDrawer(AbstractPageBreak pageBreakInfo, IReportInfo reportInfo, Templates.SVGReportPage page)
            : base( reportInfo, page )
        {
        }

        ~PageBreakDrawer()
        {
        }

        #region Drawing

        public override void Draw()
        {
        }

        #endregion
    }
}
