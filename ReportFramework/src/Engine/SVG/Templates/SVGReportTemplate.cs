/*
 * Holds the page settings and the growing list of SVG pages for one report. The constructors fix
 * the page size, margins, orientation and an optional background color. GetPage returns a page by
 * zero-based index and adds any missing pages under a lock on the page list. AddPage builds each
 * new page with the background color when one is set and without it otherwise. Pages exposes the
 * live list, not a copy.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace ReportFramework.Engine.SVG.Templates
{
    public class SVGReportTemplate
    {
        #region Attributes
        //Page margins
        private Margins _pageMargins;
        private SizeF _pageSize = SizeF.Empty;
        //Predefined background color
        private System.Nullable<Color> _backColor = null; public System.Nullable<Color> BackColor { get { return _backColor; } set { _backColor = value; } }

        private bool _isLandscape; public bool IsLandscape { get { return _isLandscape; } set { _isLandscape = value; } }

        //Report pages
        private List<SVGReportPage> _pages;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SVGReportTemplate(SizeF pageSize, Margins pageMargins, bool isLandscape)
        {
            _pages = new List<SVGReportPage>();
            _isLandscape = isLandscape;
            _pageMargins = pageMargins;
            _pageSize = pageSize;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public SVGReportTemplate(SizeF pageSize, Margins pageMargins, Color backColor, bool isLandscape)
            : this(pageSize, pageMargins, isLandscape)
        {
            _backColor = backColor;
        }
        #endregion

        #region Destructor
        ~SVGReportTemplate()
        {
            _pageMargins = null;
            _backColor = null;
            _pages = null;
        }
        #endregion

        #region Report pages methods
        /// <summary>
        /// Gets the page by number. If not created yet then create it.
        /// </summary>
        /// <param name="page">Number of the page</param>
        /// <returns>SVGReportPage</returns>
        public SVGReportPage GetPage(int page)
        {
            lock (_pages)
            {
                // A count of zero or less means index page does not exist yet.
                var pagesMissing = _pages.Count - page;
                if (pagesMissing <= 0)
                {
                    pagesMissing = pagesMissing*-1;
                    // The loop runs pagesMissing + 1 times, which leaves exactly enough pages. For
                    // example, with 2 pages, a request for index 4 gives pagesMissing = 2, three
                    // pages are added, and the count becomes 5. A request for index 2 adds one
                    // page.
                    for (var pageMissing=0; pageMissing <= pagesMissing; pageMissing++)
                    {
                        AddPage();
                    }
                }
                // A negative index throws here.
                var reportPage = _pages[page];

                return reportPage;
            }
        }
 
        /// <summary>
        /// Adds a new page to the actual template
        /// </summary>
        /// <returns>SVGReportPage</returns>
        public SVGReportPage AddPage()
        {
            // AddPage takes no lock of its own; when GetPage calls it, it runs under GetPage's
            // lock.
            var reportPage = _backColor.HasValue
                ? new SVGReportPage(_pageSize, _pageMargins, _backColor.Value)
                : new SVGReportPage(_pageSize, _pageMargins);
            _pages.Add(reportPage);
            return reportPage;
        }

        public Margins PageMargins { get { return _pageMargins; } set { _pageMargins = value; } }
        public SizeF PageSize { get { return _pageSize; } set { _pageSize = value; } }

        public List<SVGReportPage> Pages { get { return _pages; } }
        #endregion

    }
}
