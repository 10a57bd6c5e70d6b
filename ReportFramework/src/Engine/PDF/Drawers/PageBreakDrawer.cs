/*
 * This is the PDF drawer that the builder's name lookup selects for AbstractPageBreak. It takes
 * the component but ignores it.
 */
using ReportFramework.Engine.PDF.Templates;

namespace ReportFramework.Engine.PDF.Drawers
{
    public class PageBreakDrawer : PDFReportDrawer
    {
        public PageBreakDrawer(Engine.Abstraction.Components.AbstractPageBreak pageBreakInfo, IReportInfo reportInfo)
            : base(reportInfo)
        { }

        public PageBreakDrawer(Engine.Abstraction.Components.AbstractPageBreak pageBreakInfo, IReportInfo reportInfo, PDFReportPage page)
            :base(reportInfo, page)
        { }

        #region Destructor

        ~PageBreakDrawer()
        { }

        #endregion

        /// <summary>
        /// It is intentionally empty, so a page break produces no PDF output of its own.
        /// </summary>
        public override void Draw()
        {
        }
    }
}
