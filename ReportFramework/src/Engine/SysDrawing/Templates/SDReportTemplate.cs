/*
 * Holds the page setup of a System.Drawing report and the list of pages created so far. New pages
 * copy the template's size, margins and optional background color, and they draw on an external
 * Graphics when one was given. GetPage grows the list on demand, so callers can ask for a page
 * index that does not exist yet.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;

namespace ReportFramework.Engine.SysDrawing.Templates
{
	public class SDReportTemplate
	{
		#region [ --- Private data --- ]

		private List<SDReportPage> _pages;
		private SizeF              _pageSize = Size.Empty;
		private Margins            _pageMargins;
		private Color?             _backColor = null;
		private bool               _isLandscape;
		private Graphics           _externalGraphics;

		#endregion

		#region [ --- Constructors / Destructor --- ]

		public SDReportTemplate(SizeF pageSize, Margins pageMargins, bool isLandscape)
		{
			_pages       = new List<SDReportPage>();
			_isLandscape = isLandscape;
			_pageMargins = pageMargins;
			_pageSize    = pageSize;
		}

		public SDReportTemplate(SizeF pageSize, Margins pageMargins, Color backColor, bool isLandscape) : this(pageSize, pageMargins, isLandscape)
		{
			_backColor = backColor;
		}

		public SDReportTemplate(SizeF pageSize, Margins pageMargins, bool isLandscape, Graphics graphics) : this(pageSize, pageMargins, isLandscape)
		{
			_externalGraphics = graphics;
		}

		public SDReportTemplate(SizeF pageSize, Margins pageMargins, Color backColor, bool isLandscape, Graphics graphics) : this(pageSize, pageMargins, backColor, isLandscape)
		{
			_externalGraphics = graphics;
		}

		~SDReportTemplate()
		{
			_pageMargins = null;
			_backColor   = null;
			_pages       = null;
		}

		#endregion

		#region [ --- Methods --- ]

		/// <summary>
		/// If page is at or past the end, appends pages until it exists. With 2 pages and page 4,
		/// missingN is -2 and becomes 2, and the loop adds 3 pages, so index 4 is valid. A negative
		/// index adds nothing and makes the indexer throw.
		/// </summary>
		public SDReportPage GetPage(int page)
		{
			SDReportPage retPage;

			// Page growth happens under a lock on the list; AddPage called directly takes no lock.
			lock(_pages)
			{
				var missingN = _pages.Count - page;

				if (missingN <= 0)
				{
					missingN = (missingN * -1);
					for(var i = 0; i <= missingN; i++)	// <-- With <= Because the first index is 0 that is a valid page
					{
						AddPage();
					}
				}

				retPage = _pages[page];
			}

			return retPage;
		}

		/// <summary>
		/// Picks among four SDReportPage constructors by whether a background color and an external
		/// Graphics are set, then appends the new page.
		/// </summary>
		public SDReportPage AddPage()
		{
			SDReportPage page = null;

			if (_externalGraphics == null)
			{
				if(_backColor != null)
				{
					page = new SDReportPage(_pageSize, _pageMargins, _backColor.Value);
				}
				else
				{
					page = new SDReportPage(_pageSize, _pageMargins);
				}
			}
			else
			{
				if(_backColor != null)
				{
					page = new SDReportPage(_pageSize, _pageMargins, _backColor.Value, _externalGraphics);
				}
				else
				{
					page = new SDReportPage(_pageSize, _pageMargins, _externalGraphics);
				}
			}

			_pages.Add(page);

			return page;
		}

		#endregion

		#region [ --- Properties --- ]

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
		/// Returns the live list, not a copy.
		/// </summary>
		public List<SDReportPage> Pages
		{
			get { return _pages; }
		}

		#endregion
	}
}
