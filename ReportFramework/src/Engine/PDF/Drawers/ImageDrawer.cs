/*
 * Draws an image component on a PDF page at its own size or at a requested size. Template images
 * with a non-zero location are first moved to a position taken from their margins.
 */
using PdfSharp.Drawing;

using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.PDF.Utils;

namespace ReportFramework.Engine.PDF.Drawers
{
  public class ImageDrawer : PDFReportDrawer
  {
    protected const float CROSSHAIR_SIZE = 10;
    
    private AbstractImage _imageInfo;

    public ImageDrawer(AbstractImage imageInfo, IReportInfo reportInfo)
      : base(reportInfo)
    {
      this._imageInfo = imageInfo;
    }

    public ImageDrawer(AbstractImage imageInfo, IReportInfo reportInfo, PDFReportPage page)
      : base(reportInfo, page)
    {
      this._imageInfo = imageInfo;
    }

    ~ImageDrawer()
    {
      _imageInfo = null;
    }

    public override void Draw()
    {
      PDFReportPage page = GetPage(_imageInfo.Location, _imageInfo.Height);

      if (_imageInfo.IsTemplate)
      {
        // Positive margins grow by CROSSHAIR_SIZE, and MargineV becomes X and MargineH becomes Y.
        // For example, margins 15 and 0 give location (25, 0). These writes change the component
        // itself, and the page was already chosen from the old location.
        if (_imageInfo.Location.X != 0 || _imageInfo.Location.Y != 0)
        {
          if (_imageInfo.MargineV > 0)
          {
            _imageInfo.MargineV += CROSSHAIR_SIZE;
          }
          if (_imageInfo.MargineH > 0)
          {
            _imageInfo.MargineH += CROSSHAIR_SIZE;
          }
          _imageInfo.Location = new System.Drawing.PointF(_imageInfo.MargineV, _imageInfo.MargineH);
        }
      }

      XPoint pageLocation = GetPageLocation(_imageInfo.Location);

      // With NewSize set, the image is scaled into that box; otherwise it keeps its natural size.
      if (_imageInfo.NewSize != null)
      {
        XSize size = GetObjectSize((System.Drawing.SizeF)_imageInfo.NewSize);
        page.Graphics.DrawImage(_imageInfo.Image.ToXImage(), pageLocation.X, pageLocation.Y, size.Width, size.Height);
      }
      else
      {
        page.Graphics.DrawImage(_imageInfo.Image.ToXImage(), pageLocation);
      }
    }
  }
}
