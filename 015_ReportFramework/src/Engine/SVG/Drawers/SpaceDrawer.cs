namespace ReportFramework.Engine.SVG.Drawers {
    using ReportFramework;
    using SysDraw = System.Drawing;
    using ReportFramework.Engine.SVG.Templates;
    using ReportFramework.Engine.Abstraction.Components;
    
    
    public class SpaceDrawer : SVGReportDrawer {
        
        public SpaceDrawer(AbstractPageBreak pageBreakInfo, IReportInfo reportInfo) : 
                base(reportInfo) {
        }
        
        public SpaceDrawer(AbstractPageBreak pageBreakInfo, IReportInfo reportInfo, SVGReportPage page) : 
                base(reportInfo, page) {
        }
        
        ~SpaceDrawer() {
        }
        
        public override void Draw() {
        }
    }
}
