/*
 * Wraps a PdfSharp page sized in millimetres, together with its margins and the graphics used to
 * draw on it. Initialize must run before Graphics is read, because the graphics object is created
 * only there.
 */
using System.Drawing.Printing;

using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace ReportFramework.Engine.PDF.Templates
{
  public partial class PDFReportPage
  {
    private XGraphics _graphics;
    private PdfPage _pdfPage;
    private Margins _margins;

    public PDFReportPage(XSize pageSize, Margins pageMargins)
    {
      _margins = pageMargins;
      _pdfPage = new PdfPage();
      _pdfPage.Height = new XUnit(pageSize.Height, XGraphicsUnit.Millimeter);
      _pdfPage.Width = new XUnit(pageSize.Width, XGraphicsUnit.Millimeter);
    }

    public PDFReportPage(XSize pageSize, Margins pageMargins, System.Drawing.Color backColor)
      : this(pageSize, pageMargins)
    {
    }

    ~PDFReportPage()
    {
      _margins = null;
      _graphics = null;
      _pdfPage = null;
    }

    public void Initialize()
    {
      // Drawing units are millimetres, matching the page size set in the constructor.
      _graphics = XGraphics.FromPdfPage(_pdfPage, XGraphicsUnit.Millimeter);
    }

    public PdfPage PdfPage
    {
      get { return _pdfPage; }
    }

    public Margins Margins
    {
      get { return _margins; }
    }

    public XGraphics Graphics
    {
      get { return _graphics; }
    }
  }
}
