/*
 * Draws a horizontal box layout. It first gets one page for the layout's location and height, then
 * creates and runs a drawer for each item that has a component, with every item drawn on that same
 * page.
 */
namespace ReportFramework.Engine.SysDrawing.Drawers {
    using ReportFramework;
    using SysDraw = System.Drawing;
    using ReportFramework.Utils;
    using ReportFramework.Engine.Abstraction.Layouts;
    using ReportFramework.Engine.SysDrawing.Templates;
    
    
    
    public class HBoxLayoutDrawer : SDReportDrawer {
        
        private AbstractHBoxLayout _layoutInfo;
        public HBoxLayoutDrawer(AbstractHBoxLayout layoutInfo, IReportInfo reportInfo) : 
                base(reportInfo) {
            _layoutInfo = layoutInfo;
        }
        
        public HBoxLayoutDrawer(AbstractHBoxLayout layoutInfo, IReportInfo reportInfo, SDReportPage page) : 
                base(reportInfo, page) {
            _layoutInfo = layoutInfo;
        }
        
        ~HBoxLayoutDrawer() {
            _layoutInfo = null;
        }
        
        public override void Draw() {
            // The page is looked up once, so an item can never land on a different page from the
            // layout.
            SDReportPage page = GetPage(_layoutInfo.Location, _layoutInfo.Height);
            new Parallel<AbstractLayoutItem>(false).Foreach(_layoutInfo.Items, (item) => {
                        // Items without a component are skipped and nothing is drawn for them.
                        if ((item.Component != null)) {
                            SDReportDrawer compDrawer = CreateDrawer(item.Component, page);
                            compDrawer.Draw();
                        }
                    });
        }
    }
}
