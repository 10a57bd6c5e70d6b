using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.PDF.Templates;

namespace ReportFramework.Engine.PDF.Drawers
{
    public class SpacerDrawer : PDFReportDrawer
    {
        public SpacerDrawer(AbstractSpacer spacerInfo, IReportInfo reportInfo)
            : base(reportInfo)
        { }

        public SpacerDrawer(AbstractSpacer spacerInfo, IReportInfo reportInfo, PDFReportPage page)
            : base(reportInfo, page)
        { }
    }
}
