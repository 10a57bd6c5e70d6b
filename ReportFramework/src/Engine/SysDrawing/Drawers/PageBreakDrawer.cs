/*
 * Stands for a page break in System.Drawing output: the constructors pass the report info and an
 * optional page to the base drawer, and Draw paints nothing.
 */
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class PageBreakDrawer : SDReportDrawer
    {
        public PageBreakDrawer(AbstractPageBreak pageBreakInfo, IReportInfo reportInfo)
            : base( reportInfo )
        {
        }

        public PageBreakDrawer(AbstractPageBreak pageBreakInfo, IReportInfo reportInfo, Templates.SDReportPage page)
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
