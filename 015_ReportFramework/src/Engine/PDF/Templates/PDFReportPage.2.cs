using PdfSharp.Pdf;
using PdfSharp.Drawing;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.Abstraction.Sys;


namespace ReportFramework.Engine.PDF.Templates
{
    public class PDFReportPage
    {

        #region Attributi

        private PdfPage _pdfPage;
        private XGraphics _graphics;

        #endregion

        #region Costruttori

        public PDFReportPage(PdfDocument document)
        {
            _pdfPage = document.AddPage();
            _graphics = XGraphics.FromPdfPage(_pdfPage);
        }

        ~PDFReportPage()
        {
            _pdfPage = null;
            _graphics = null;
        }

        #endregion

        #region Metodi di accesso

        public XGraphics Graphics
        {
            get
            {
                return _graphics;
            }
        }

        #endregion

    }
}
