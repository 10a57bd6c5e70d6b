/*
 * Draws a horizontal box layout into SVG. It asks the base drawer for the page that matches the
 * layout's location and height. It then runs each child item through the project's Parallel
 * helper, skipping items without a component. Each child is drawn by a drawer from CreateDrawer
 * that is bound to that same page, so all children land on the layout's page rather than picking
 * pages of their own.
 */
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.SVG.Templates;
using ReportFramework.Utils;


namespace ReportFramework.Engine.SVG.Drawers
{
    public class HBoxLayoutDrawer : SVGReportDrawer
    {
        private AbstractHBoxLayout _layoutInfo;

        public HBoxLayoutDrawer(AbstractHBoxLayout layoutInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _layoutInfo = layoutInfo;
        }
        public HBoxLayoutDrawer(AbstractHBoxLayout layoutInfo, IReportInfo reportInfo, SVGReportPage page)
            : base(reportInfo, page)
        {
            _layoutInfo = layoutInfo;
        }

        #region Destructor
        ~HBoxLayoutDrawer()
        {
            _layoutInfo = null;
        }
        #endregion

        public override void Draw()
        {
            // The page is chosen once, from the whole layout's location and height.
            var page = GetPage(_layoutInfo.Location, _layoutInfo.Height);
            new Parallel<AbstractLayoutItem>(false)
                .Foreach(_layoutInfo.Items, (item) =>
                {
                    // Items without a component are skipped, since there is nothing to create a
                    // drawer for.
                    if (item.Component != null)
                    {
                        var drawer = (SVGReportDrawer)CreateDrawer(item.Component, page);
                        drawer.Draw();
                    }
                }
            );
        }
    }
}
