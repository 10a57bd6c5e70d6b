/*
 * Handles spacer components for the SVG engine. Both constructors pass only the report info and
 * optional page to the base drawer, and Draw has an empty body, so a spacer adds nothing to the
 * SVG output.
 */
namespace ReportFramework.Engine.SVG.Drawers {
    using ReportFramework;
    using SysDraw = System.Drawing;
    using ReportFramework.Engine.SVG.Templates;
    using ReportFramework.Engine.Abstraction.Components;
    
    
    public class SpacerDrawer : SVGReportDrawer {
        
        public SpacerDrawer(AbstractSpacer spacerInfo, IReportInfo reportInfo) : 
                base(reportInfo) {
        }
        
        public SpacerDrawer(AbstractSpacer spacerInfo, IReportInfo reportInfo, SVGReportPage page) : 
                base(reportInfo, page) {
        }
        
        ~SpacerDrawer() {
        }
        
        public override void Draw() {
        }
    }
}
