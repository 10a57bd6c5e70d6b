/*
 * Drawer for spacer components on the System.Drawing page; its Draw paints nothing, so a spacer
 * only occupies layout space.
 */
using ReportFramework.Engine.SysDrawing.Templates;
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class SpacerDrawer : SDReportDrawer
    {

        public SpacerDrawer(AbstractSpacer spacerInfo, IReportInfo reportInfo) : base(reportInfo) { }
        public SpacerDrawer(AbstractSpacer spacerInfo, IReportInfo reportInfo, SDReportPage page) : base(reportInfo, page) { }
        #region Destructor

        ~SpacerDrawer() { }

        #endregion
        #region Drawer method
        /// <summary>
        /// Empty on purpose of the code: the spacer's area stays as the page background left it.
        /// </summary>
        public override void Draw()
        {


        }
        #endregion
    }

}
