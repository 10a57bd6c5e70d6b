/*
 * Holds an AbstractPdfBox together with the SVG drawing state it inherits from SVGReportDrawer.
 * Both constructors pass the report info, and optionally a target page, to the base class and keep
 * the box in a private field.
 */
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SVG.Templates;
using ReportFramework.Engine.Abstraction.Actions;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.SVG.Drawers
{
    public class PdfBoxDrawer : SVGReportDrawer
    {
        private AbstractPdfBox _boxInfo = null;

        public PdfBoxDrawer(AbstractPdfBox boxInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _boxInfo = boxInfo;
        }

        public PdfBoxDrawer(AbstractPdfBox boxInfo,IReportInfo reportInfo,SVGReportPage page )
            :base(reportInfo,page )
        {
            _boxInfo = boxInfo;
        }

        ~PdfBoxDrawer()
        {
            _boxInfo = null;
        }
    }
}
