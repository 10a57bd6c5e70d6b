/*
 * Draws a vertical box layout to PDF. It asks the base drawer for the page that fits the layout's
 * location and height. Then it creates a drawer for each item's component and draws it on that
 * same page.
 */
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Utils;

namespace ReportFramework.Engine.PDF.Drawers
{
  public class VBoxLayoutDrawer : PDFReportDrawer
  {
    private AbstractVBoxLayout _layoutInfo;

    public VBoxLayoutDrawer(AbstractVBoxLayout layoutInfo, IReportInfo reportInfo)
      : base(reportInfo)
    {
      this._layoutInfo = layoutInfo;
    }

    public VBoxLayoutDrawer(AbstractVBoxLayout layoutInfo, IReportInfo reportInfo, PDFReportPage page)
      : base(reportInfo, page)
    {
      this._layoutInfo = layoutInfo;
    }

    ~VBoxLayoutDrawer()
    {
      _layoutInfo = null;
    }

    public override void Draw()
    {
      PDFReportPage page = GetPage(_layoutInfo.Location, _layoutInfo.Height);

      Parallel<AbstractLayoutItem> _p = new Parallel<AbstractLayoutItem>(false);

      #region forEach

      _p.Foreach(_layoutInfo.Items, item =>
          {
            // Items with no component produce no output.
            if (item.Component != null)
            {
              PDFReportDrawer drawer = (PDFReportDrawer)CreateDrawer(item.Component, page);
              drawer.Draw();
            }
          }
      );

      #endregion
    }
  }
}
