/*
 * Draws a table's header band into a PDF, repeated on each page the table spans. Draw works out a
 * vertical position for every page in the report's continuous coordinate space and hands it to
 * DrawAtLocation. DrawAtLocation resolves the target page, converts the position to page-local
 * coordinates, fills the background with its border edges, then walks the column tree drawing
 * captions and separator lines. All layout, fonts and colors come from the held table object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using ReportFramework.Utils;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;

using PdfSharp.Drawing;
using ReportFramework.Engine.PDF.Utils;

namespace ReportFramework.Engine.PDF.Drawers
{
    public class TableHeaderDrawer : PDFReportDrawer
    {
        /// <summary>
        /// Source of all geometry, styling and column data; every drawing method reads from it.
        /// </summary>
        private AbstractTable _tableInfo;

        public TableHeaderDrawer(AbstractTable tableInfo, IReportInfo reportInfo )
            : base( reportInfo )
        {
            _tableInfo = tableInfo;
        }

        public TableHeaderDrawer(AbstractTable tableInfo, IReportInfo reportInfo, Templates.PDFReportPage page)
            : base( reportInfo )
        {
            _tableInfo = tableInfo;
        }

        ~TableHeaderDrawer()
        {
            _tableInfo = null;
        }

        #region Draw

        public override void Draw()
        {
            // One header height is computed once and shared by the header on every page.
            float height = _tableInfo.CalculateHeaderHeight();

            var totalPages = _tableInfo.TotalPages;
            for( Int32 i = 0; i < totalPages; i++ )
            {
                var preTableHeight = _tableInfo.GetPreTableHeightFromPage( i );
                // On the first page, a first row flagged AppendTableHeader means no header is
                // drawn here.
                if( i == 0 && _tableInfo.Rows.Count > 0 && _tableInfo.Rows[0].AppendTableHeader ) continue;

                // Row index where page i breaks; if the row right after the break carries
                // AppendTableHeader, the header for this page is skipped.
                var page = _tableInfo.BreakPageRowNumber( i );
                if( _tableInfo.RowCount > (page + 1) && _tableInfo.Rows[page + 1].AppendTableHeader ) continue;

                var topMargin = _tableInfo.TopMargin + _tableInfo.GetPreTableHeightFromPage( i );
                // Later pages use an absolute page offset: with PageStart 2, i 1, PageHeight 297,
                // TopMargin 10 and pre-table height 5, Y is 3 * 297 + 15 = 906. The first page
                // starts at the table's own Y plus its pre-table height.
                var topHeight = ( i > 0 ) ? (((_tableInfo.PageStart + i) * _tableInfo.PageHeight) + topMargin) : _tableInfo.Location.Y + preTableHeight;
                var sourcePoint = new PointF( _tableInfo.Location.X, topHeight );

                DrawAtLocation( sourcePoint, height );
            }
        }

        public void DrawAtLocation(PointF location, float headerHeight)
        {
            PDF.Templates.PDFReportPage page = GetPage( location, headerHeight );
            XPoint pageLocation = GetPageLocation( location );          
            
            // The background is drawn first so captions and separator lines paint over the fill.
            DrawHeaderBackground( page, pageLocation, headerHeight );
            DrawColumns( page, pageLocation, headerHeight, _tableInfo.Columns );   
        }

        private void DrawColumns(PDF.Templates.PDFReportPage page, XPoint location, float headerHeight, List<AbstractTableColumn> columnList)
        {
            // REMARK : Column Group 지원
            columnList.ForEach( column => {
                // Parents are drawn before their sub columns, depth first, all against the same
                // header origin; each column's own Y offset places it within the band.
                DrawHeaderColumn( page, location, column, headerHeight );
                if( column.SubColumns.Count > 0 )
                    DrawColumns( page, location, headerHeight, column.SubColumns );
            } );
        }

        private void DrawHeaderColumn(PDF.Templates.PDFReportPage page, XPoint location, AbstractTableColumn columnInfo, float headerHeight)
        {
            float subHeaderHeight = UnitConvert.HundredthsInc2Millimeter( 25 );
            // Columns in a group, as parent or child, centre their caption within a
            // 25-hundredths-inch sub row instead of the full header height.
            float _headerHeight = ( columnInfo.HasSubColumns || columnInfo.IsSubColumn ) ? subHeaderHeight : headerHeight; 

            XGraphics graphics = page.Graphics;
            XPen pen = new XPen( columnInfo.Border.Color.ToXColor(), columnInfo.Border.Size );
            SizeF textSize = TextUtils.MeasureString( _tableInfo.HeaderFontStyle.Font, columnInfo.Caption );
            // Offset that centres the caption vertically: a row 10 high with text 4 high gives 3.
            float textYPosition = (_headerHeight - textSize.Height) / 2;            

            // 타이틀을 그립니다.
            var formatter = new PdfSharp.Drawing.Layout.XTextFormatter( graphics );
            formatter.Alignment = PdfSharp.Drawing.Layout.XParagraphAlignment.Center;
            // The caption box starts at the column's own X and is shifted down by the column's
            // offset from the table top; its height stays the full header height, so only the
            // starting Y carries the centring.
            formatter.DrawString(
                columnInfo.Caption,
                new XFont(
                  _tableInfo.HeaderFontStyle.Font.FontFamily.Name,
                  _tableInfo.HeaderFontStyle.Font.Size, PDF.Utils.FlagsConverter.TextStyle( _tableInfo.HeaderFontStyle.Font.Style ),
                  new XPdfFontOptions(PdfSharp.Pdf.PdfFontEmbedding.Default) ),
                new XSolidBrush( _tableInfo.HeaderFontStyle.ForegroundColor.ToXColor() ),
                new XRect( columnInfo.Location.X, location.Y + (columnInfo.Location.Y - _tableInfo.Location.Y) + textYPosition, columnInfo.Size.Width, headerHeight )
                );

            // 수직선을 그립니다.
            XPoint sourcePoint, targetPoint;
            sourcePoint = new XPoint( columnInfo.Location.X, location.Y + columnInfo.Location.Y - _tableInfo.Location.Y );
            // Subtracting the column offset again makes every vertical line end at the header's
            // bottom edge (location.Y + headerHeight), whatever row the column starts in.
            targetPoint = new XPoint( sourcePoint.X, sourcePoint.Y + headerHeight - (columnInfo.Location.Y - _tableInfo.Location.Y) );
            graphics.DrawLine( pen, sourcePoint, targetPoint );

            // Sub columns also get a line across their top edge, separating them from the parent
            // caption above.
            if( columnInfo.IsSubColumn ){
                sourcePoint = new XPoint( columnInfo.Location.X, location.Y + (columnInfo.Location.Y - _tableInfo.Location.Y) );
                targetPoint = new XPoint( sourcePoint.X + columnInfo.Size.Width, sourcePoint.Y );
                graphics.DrawLine( pen, sourcePoint, targetPoint );
            }
        }

        private void DrawHeaderBackground(PDF.Templates.PDFReportPage page, XPoint location, float headerHeight)
        {

            // The background spans the whole table width at the given header height.
            XRect r = new XRect( location, new XSize( _tableInfo.Size.Width, headerHeight ) );
            XGraphics graphics = page.Graphics;

            graphics.DrawRectangle(new XSolidBrush( _tableInfo.HeaderBackColor.ToXColor() ), r);

            XPen p = new XPen( _tableInfo.Border.Color.ToXColor(), _tableInfo.Border.Size );
            // Each border edge is drawn only when its flag is set.
            if( _tableInfo.Border.IsTop )
                graphics.DrawLine( p, r.X, r.Y, (r.X + r.Width), r.Y );
            if( _tableInfo.Border.IsBottom )
                graphics.DrawLine( p, r.X, r.Y + r.Height, (r.X + r.Width), (r.Y + r.Height) );
            if( _tableInfo.Border.IsLeft )
                graphics.DrawLine( p, r.X, r.Y, r.X, (r.Y + r.Height) );
            if( _tableInfo.Border.IsRight )
                graphics.DrawLine( p, (r.X + r.Width), r.Y, (r.X + r.Width), (r.Y + r.Height) );
        }

        #endregion
    }
}
