/*
 * Draws a horizontal box layout into a PDF page. It looks up the page from the layout's location
 * and height, then creates a drawer for each item's component and draws that component. Items
 * without a component are skipped.
 */
using PdfSharp.Drawing;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Utils;


namespace ReportFramework.Engine.PDF.Drawers
{
    public class HBoxLayoutDrawer : PDFReportDrawer
    {

        private AbstractHBoxLayout _layoutInfo;

        public HBoxLayoutDrawer(AbstractHBoxLayout layoutInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            this._layoutInfo = layoutInfo;
        }

        public HBoxLayoutDrawer(AbstractHBoxLayout layoutInfo, IReportInfo reportInfo, PDFReportPage page)
            : base(reportInfo, page)
        {
            this._layoutInfo = layoutInfo;
        }

        #region Destructor

        ~HBoxLayoutDrawer()
        {
            this._layoutInfo = null;
        }

        #endregion



        public override void Draw()
        {
            // The page is looked up once, so every item is drawn on that same page.
            PDFReportPage page = GetPage(this._layoutInfo.Location, this._layoutInfo.Height);

            Parallel<AbstractLayoutItem> async = new Parallel<AbstractLayoutItem>(false);

            async.Foreach(this._layoutInfo.Items, item =>
            {
                if (item.Component != null)
                {
                    // The drawer from CreateDrawer is cast to PDFReportDrawer before Draw is
                    // called on it.
                    PDFReportDrawer drawer = (PDFReportDrawer)CreateDrawer(item.Component, page);
                    drawer.Draw();
                }

            });

        }
    }

}
