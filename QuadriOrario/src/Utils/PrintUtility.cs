/*
 * Prints SVG pages of a board, one sheet per page, each scaled to fit the printable area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Svg;

namespace Velberel.TrainTable.CD.Utils
{
    public class PrintUtility
    {
        private List<string> _pages;
        private int _nextPage;
        private int _lastPage;

        /// <summary>
        /// Prints the pages from firstPage to lastPage (zero-based, both included) on the given
        /// printer settings.
        /// </summary>
        public void Print(List<string> svgSources, int firstPage, int lastPage, string documentName, PrinterSettings settings)
        {
            this._pages = svgSources;
            this._nextPage = firstPage;
            this._lastPage = Math.Min(lastPage, svgSources.Count - 1);

            using (PrintDocument document = new PrintDocument())
            {
                document.DocumentName = documentName;
                document.PrinterSettings = settings;
                document.PrintPage += new PrintPageEventHandler(this.document_PrintPage);
                document.Print();
            }
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            SvgDocument page = SvgDocument.FromSvg<SvgDocument>(this._pages[this._nextPage]);
            SizeF size = page.GetDimensions();
            float scale = Math.Min(e.MarginBounds.Width / size.Width, e.MarginBounds.Height / size.Height);
            e.Graphics.TranslateTransform(e.MarginBounds.Left, e.MarginBounds.Top);
            e.Graphics.ScaleTransform(scale, scale);
            page.Draw(e.Graphics);

            this._nextPage++;
            e.HasMorePages = this._nextPage <= this._lastPage;
        }
    }
}
