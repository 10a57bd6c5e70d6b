/*
 * Draws a vertical box layout on a System.Drawing page, the same way the horizontal PDF drawer
 * does. It looks up one page from the layout's location and height. It then hands every item that
 * has a component to the drawer CreateDrawer makes for it, and that drawer draws the component on
 * the same page.
 */
using ReportFramework.Engine.SysDrawing.Templates;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Utils;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class VBoxLayoutDrawer : SDReportDrawer
    {
        private AbstractVBoxLayout _layoutInfo;

        public VBoxLayoutDrawer(AbstractVBoxLayout layoutInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            this._layoutInfo = layoutInfo;
        }

        public VBoxLayoutDrawer(AbstractVBoxLayout layoutInfo, IReportInfo reportInfo, SDReportPage page)
            : base(reportInfo, page)
        {
            this._layoutInfo = layoutInfo;
        }

        #region Destructor

        ~VBoxLayoutDrawer()
        {
            this._layoutInfo = null;
        }

        #endregion



        public override void Draw()
        {
            // One page is looked up for the whole layout, from its location and height, before any
            // item is drawn.
            SDReportPage page = this.GetPage(this._layoutInfo.Location, this._layoutInfo.Height);

            Parallel<AbstractLayoutItem> async = new Parallel<AbstractLayoutItem>(false);

            async.Foreach(this._layoutInfo.Items, item =>
                                                      {
                                                          if (item.Component != null)
                                                          {
                                                              // The drawer is cast to SDReportDrawer, the
                                                              // System.Drawing drawer type, before Draw is called
                                                              // on it.
                                                              SDReportDrawer drawer = (SDReportDrawer)CreateDrawer(item.Component, page);
                                                              drawer.Draw();
                                                          }

                                                      });
        }
    }

}
