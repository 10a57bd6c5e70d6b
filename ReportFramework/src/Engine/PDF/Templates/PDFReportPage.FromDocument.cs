using PdfSharp.Pdf;
using PdfSharp.Drawing;


namespace ReportFramework.Engine.PDF.Templates
{
    public partial class PDFReportPage
    {

        #region Costruttori

        public PDFReportPage(PdfDocument document)
        {
            _pdfPage = document.AddPage();
            _graphics = XGraphics.FromPdfPage(_pdfPage);
        }

        #endregion

    }
}
