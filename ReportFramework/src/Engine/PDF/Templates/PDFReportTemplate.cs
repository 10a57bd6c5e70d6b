/*
 * Wraps a PdfDocument and the list of report pages added to it, building every page from the
 * template's current size, margins and optional background colour. Callers reach a page by index
 * through GetPage, which appends blank pages until that index exists, or append one directly with
 * AddPage. Each new page is both attached to the document and kept in the list, so list index and
 * document page order match. Save writes the whole document, and Dispose releases it and clears
 * the template's state.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;

using PdfSharp; 
using PdfSharp.Pdf;
using PdfSharp.Pdf.AcroForms;
using PdfSharp.Drawing;
using ReportFramework.Engine.PDF.Utils;

namespace ReportFramework.Engine.PDF.Templates
{
    public class PDFReportTemplate : IDisposable
    {
        /// <summary>
        /// Kept in the same order as the document's pages, which lets GetPage index it directly.
        /// </summary>
        private List<PDFReportPage> _pages;

        private SizeF _pageSize = Size.Empty;
        private PdfDocument _pdfDocument;
        private Margins _pageMargins;
        /// <summary>
        /// Null means pages are built without a background colour.
        /// </summary>
        private Color? _backColor = null;
        private bool _isLandscape;

        public enum ColorSpace
        {
            Undefined,
            Rgb, 
            Cmyk,
            RGB = Rgb
        }

        public PDFReportTemplate(SizeF pageSize, Margins pageMargins, bool isLandscape)
        {
            _pageSize = pageSize;
            _pageMargins = pageMargins;
            _isLandscape = isLandscape;
            _pdfDocument = new PdfDocument();
            _pdfDocument.Info.Author = "Evdavel spa";
            _pdfDocument.Info.Creator = "Evdavel spa";
            _pdfDocument.Info.Elements.SetString("/Producer", "PDFsharp Evdavel Spa");
            _pages = new List<PDFReportPage>();
        }

        public PDFReportTemplate(SizeF pageSize, Margins pageMargins, Color backColor, bool isLandscape)
            : this(pageSize, pageMargins, isLandscape)
        {            
            _backColor = backColor;
        }

        public PDFReportTemplate(SizeF pageSize, Margins pageMargins, ColorSpace colorSpace, bool isLandscape)
            : this(pageSize, pageMargins, isLandscape)
        { 
            // Runs after the chained constructor, so the document it configures already exists.
            SetColorMode(_pdfDocument, colorSpace);            
        }

        ~PDFReportTemplate()
        {
            Dispose();
        }

        /// <summary>
        /// Aggiunge un nuova pagina se il numero del pagina richiesto non esiste
        /// </summary>
        public PDFReportPage GetPage(int page)
        {
            lock (_pages)
            {
                // Worked cases: with 2 pages and page 4, npages is -2, flipped to 2, and the loop
                // runs 3 times, giving 5 pages so index 4 exists; with 3 pages and page 3, npages
                // is 0 and one page is added. A negative page leaves npages positive, adds
                // nothing, and the indexer throws ArgumentOutOfRangeException.
                int npages = _pages.Count - page;
                if (npages <= 0)
                {
                    npages *= -1;
                    for (int i = 0; i <= npages; i++)
                    {
                        AddPage();
                    }
                }

                return _pages[page];
            }
        }

        /// <summary>
        /// Gets a new page...
        /// </summary>
        public PDFReportPage AddPage()
        {
            // Reads the size, margins and colour at call time, so changing those properties only
            // affects pages added afterwards.
            PDFReportPage newPage = (_backColor != null) ?
                new PDFReportPage(_pageSize.ToXSize(), _pageMargins, (_backColor.Value)) :
                new PDFReportPage(_pageSize.ToXSize(), _pageMargins);
            _pdfDocument.AddPage(newPage.PdfPage);
            newPage.Initialize();
            _pages.Add(newPage);
            return newPage;
        }

        public void Save(string fileName)
        {
            _pdfDocument.Save(fileName);
        }

        public void Save(Stream fileName)
        {
            // The false argument leaves the caller's stream open after writing.
            _pdfDocument.Save(fileName, false);
        }

        #region PUBLIC PROPERTIES

        public Margins PageMargins
        {
            get { return _pageMargins; }
            set { _pageMargins = value; }
        }
        
        public SizeF PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        public bool IsLandscape
        {
            get { return _isLandscape; }
            set { _isLandscape = value; }
        }

        public Color? BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        /// <summary>
        /// Returns the live list rather than a copy; after Dispose it returns null.
        /// </summary>
        public List<PDFReportPage> Pages
        {
            get { return _pages; }
        }
        #endregion PUBLIC PROPERTIES

        #region PRIVATE MEMBERS

        private void SetColorMode(PdfDocument pdfDocument, ColorSpace colorSpace)
        {
            // Any value outside the enum falls back to Undefined, the same as the explicit
            // Undefined case.
            switch (colorSpace)
            {
                case ColorSpace.Undefined:
                    pdfDocument.Options.ColorMode = PdfColorMode.Undefined;
                    break;
                case ColorSpace.Rgb:
                    pdfDocument.Options.ColorMode = PdfColorMode.Rgb;
                    break;
                case ColorSpace.Cmyk:
                    pdfDocument.Options.ColorMode = PdfColorMode.Cmyk;
                    break;
                default:
                    pdfDocument.Options.ColorMode = PdfColorMode.Undefined;
                    break;
            }
        }

        #endregion PRIVATE MEMBERS

        #region IDisposable

        public void Dispose()
        {
            // The null check means a repeated Dispose call does nothing more to the document.
            if (_pdfDocument != null)
            {
                _pdfDocument.Dispose();
                _pdfDocument = null;
            }
            _pageMargins = null ;
            _backColor = null;
            _pages = null;           
        }

        #endregion
    }
}
