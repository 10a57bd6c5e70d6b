/*
 * Draws a rectangle component on a PDF page, filled with a two-colour linear gradient, with
 * optional outline and rounded corners. Draw gets the page and position from the base drawer and
 * builds the pen, rectangle and brush once. It then uses the rounded-path helpers or draws plain
 * rectangles on the page graphics.
 */
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.PDF.Utils;

namespace ReportFramework.Engine.PDF.Drawers
{
  class GradientRectangleDrawer : PDFReportDrawer
  {
    private AbstractGradientRectangle _rectangleInfo;

    public GradientRectangleDrawer(AbstractGradientRectangle rectangleInfo, IReportInfo reportInfo)
      : base(reportInfo)
    {
      this._rectangleInfo = rectangleInfo;
    }

    public GradientRectangleDrawer(AbstractGradientRectangle rectangleInfo, IReportInfo reportInfo, PDFReportPage page)
      : base(reportInfo, page)
    {
      this._rectangleInfo = rectangleInfo;
    }

    ~GradientRectangleDrawer()
    {
      _rectangleInfo = null;
    }

    public override void Draw()
    {
      PDFReportPage page = GetPage(_rectangleInfo.Location, _rectangleInfo.Height);

      XPen pen = new XPen(_rectangleInfo.Border.Color.ToXColor(), _rectangleInfo.Border.Size);
      XPoint pageLocation = GetPageLocation(_rectangleInfo.Location);
      XSize size = GetObjectSize(_rectangleInfo.Size);
      XRect rect = new XRect(pageLocation, size);
      // The brush covers exactly the drawn rectangle, so the gradient runs from BackColor1 to
      // BackColor2 across it in the direction returned by FlagsConverter.GradientMode.
      XLinearGradientBrush brush = new XLinearGradientBrush(rect, _rectangleInfo.BackColor1.ToXColor(), _rectangleInfo.BackColor2.ToXColor(), FlagsConverter.GradientMode(_rectangleInfo.GradientMode));

      XGraphics g = page.Graphics;

      #region RoundRect

      // A radius switches to path-based drawing, and the return keeps the plain rectangles below
      // from being drawn as well.
      if (_rectangleInfo.Radius != null)
      {
        // The fill is skipped only when both colours are transparent, and it is drawn before the
        // outline so the outline lies on top.
        if (_rectangleInfo.BackColor1 != System.Drawing.Color.Transparent || _rectangleInfo.BackColor2 != System.Drawing.Color.Transparent)
        {
          DrawRoundRect(g, brush, rect, (float)_rectangleInfo.Radius);
        }

        if (_rectangleInfo.Border.IsNone && _rectangleInfo.Border.Size > 0)
        {
          DrawRoundRect(g, pen, rect, (float)_rectangleInfo.Radius);
        }

        return;
      }

      #endregion

      #region Rect

      if (_rectangleInfo.BackColor1 != System.Drawing.Color.Transparent || _rectangleInfo.BackColor2 != System.Drawing.Color.Transparent)
      {
        g.DrawRectangle(brush, rect);
      }

      if (_rectangleInfo.Border.IsNone && _rectangleInfo.Border.Size > 0)
      {
        g.DrawRectangle(pen, rect);
      }

      #endregion
    }

    protected void DrawRoundRect(XGraphics g, XPen pen, XRect rect, float radius)
    {
      XGraphicsPath path = GetRoundRectPath(rect, radius);
      g.DrawPath(pen, path);
    }

    protected void DrawRoundRect(XGraphics g, XBrush brush, XRect rect, float radius)
    {
      XGraphicsPath path = GetRoundRectPath(rect, radius);
      g.DrawPath(brush, path);
    }

    /// <summary>
    /// Builds the outline clockwise, each straight edge followed by a 90-degree arc inside a
    /// 2*radius square at the next corner. With X=0, Y=0, Width=100, Height=50 and radius 5, the
    /// top-right arc sits in the 10 by 10 box at (90, 0), sweeping 270 to 360 degrees.
    /// </summary>
    protected XGraphicsPath GetRoundRectPath(XRect rect, float radius)
    {
      XGraphicsPath path = new XGraphicsPath();
      path.AddLine(rect.X + radius, rect.Y, (rect.X + rect.Width) - (radius * 2), rect.Y);
      path.AddArc((rect.X + rect.Width) - (radius * 2), rect.Y, radius * 2, radius * 2, 270, 90);
      path.AddLine(rect.X + rect.Width, rect.Y + radius, (rect.X + rect.Width), (rect.Y + rect.Height) - radius);
      path.AddArc((rect.X + rect.Width) - (radius * 2), (rect.Y + rect.Height) - (radius * 2), radius * 2, radius * 2, 0, 90);
      path.AddLine((rect.X + rect.Width) - (radius * 2), rect.Y + rect.Height, (rect.X + radius), rect.Y + rect.Height);
      path.AddArc(rect.X, (rect.Y + rect.Height) - (radius * 2), radius * 2, radius * 2, 90, 90);
      path.AddLine(rect.X, (rect.Y + rect.Height) - radius, rect.X, (rect.Y + radius));
      path.AddArc(rect.X, rect.Y, radius * 2, radius * 2, 180, 90);
      return path;
    }
  }
}
