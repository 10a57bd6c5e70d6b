/*
 * Draws a group for PDF output by passing each contained component to its own drawer, after moving
 * the component from group-relative to page coordinates and giving it the group's margins and
 * template flag.
 */
using System;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.PDF.Templates;

namespace ReportFramework.Engine.PDF.Drawers
{
    /// <summary>
    /// GroupDrawer is the drawer of GroupTable.
    /// </summary>
    public class GroupDrawer:PDFReportDrawer
    {
        #region Declarations
        private AbstractGroup _groupInfo;
        #endregion

        #region constructors
        public GroupDrawer(AbstractGroup groupInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _groupInfo = groupInfo;
        }

        public GroupDrawer(AbstractGroup groupInfo, IReportInfo reportInfo, PDFReportPage page)
            : base(reportInfo,page)
        {
            _groupInfo = groupInfo;
        }

        ~GroupDrawer()
        {
            _groupInfo = null;

        }
        #endregion

        #region Interface ReportFramework.Engine.IDrawComponent Members

        public override void Draw()
        {
            var page = GetPage(this._groupInfo.Location, this._groupInfo.Height);

            // Child coordinates are relative to the group. A child at (5, 5) in a group at (10,
            // 20) is drawn at (15, 25), and its own location is put back after drawing so the
            // abstract tree keeps relative positions.
            new ReportFramework.Utils.Parallel<Abstraction.AbstractComponent>(false).Foreach(_groupInfo.Items, (component) =>
            {
                var oldLoc = component.Location;
                component.Location =
                    new PointF(
                        component.X + _groupInfo.X,
                        component.Y + _groupInfo.Y);
                var minV = _groupInfo.MargineV;
                // The margins are copied rounded to whole numbers, so 3.6 becomes 4. Like the
                // template flag, they are left on the child after drawing.
                component.MargineV = (int)Math.Round(_groupInfo.MargineV);
                var minH = _groupInfo.MargineH;
                component.MargineH = (int)Math.Round(_groupInfo.MargineH);
                component.IsTemplate = _groupInfo.IsTemplate;
                var drawer = (PDFReportDrawer)CreateDrawer(component, page);

                drawer.Draw();

                component.Location = oldLoc;
            });
        }

        #endregion

    }
}
