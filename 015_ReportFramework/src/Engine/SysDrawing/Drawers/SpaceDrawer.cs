using ReportFramework.Engine.SysDrawing.Templates;
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class SpaceDrawer : SDReportDrawer
    {

        public SpaceDrawer(AbstractSpacer spacerInfo, IReportInfo reportInfo) : base(reportInfo) { }
        public SpaceDrawer(AbstractSpacer spacerInfo, IReportInfo reportInfo, SDReportPage page) : base(reportInfo, page) { }
        #region Destructor

        ~SpaceDrawer() { }

        #endregion
        #region Drawer method
        public override void Draw()
        {


        }
        #endregion
    }

}
