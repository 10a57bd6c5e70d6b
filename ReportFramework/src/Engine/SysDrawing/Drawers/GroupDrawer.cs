/*
 * Draws a group of components on a System.Drawing page by giving each item a drawer created for
 * the page that covers the group's location and height.
 */
using System.Drawing;

using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.SysDrawing.Templates;
using ReportFramework.Utils;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
  public class GroupDrawer : SDReportDrawer
  {
    private AbstractGroup _groupInfo;

    public GroupDrawer(AbstractGroup groupInfo, IReportInfo reportInfo)
      : base(reportInfo)
    {
      this._groupInfo = groupInfo;
    }

    public GroupDrawer(AbstractGroup groupInfo, IReportInfo reportInfo, SDReportPage page)
      : base(reportInfo, page)
    {
      this._groupInfo = groupInfo;
    }

    ~GroupDrawer()
    {
      _groupInfo = null;
    }

    public override void Draw()
    {
      SDReportPage page = GetPage(_groupInfo.Location, _groupInfo.Height);

      Parallel<AbstractComponent> _p = new Parallel<AbstractComponent>(false);

      #region forEach

      _p.Foreach(_groupInfo.Items, item =>
          {
            // Item locations are relative to the group. Each item is moved to absolute coordinates
            // for its drawer and then restored, so the group stays reusable. A group at (10,20)
            // and an item at (5,0) give a drawing position of (15,20).
            PointF origin = item.Location;
            item.Location = new PointF(item.X + _groupInfo.X, item.Y + _groupInfo.Y);
            SDReportDrawer drawer = (SDReportDrawer)CreateDrawer(item, page);
            drawer.Draw();
            item.Location = origin;
          });

      #endregion
    }
  }
}
