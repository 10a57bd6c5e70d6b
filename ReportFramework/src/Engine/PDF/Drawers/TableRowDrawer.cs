/*
 * Paints one table row onto a PDF page in layers. The row background and the optional bottom line
 * go down first, then the column separator lines, then each item's own drawer, so content sits on
 * top. If the row asks for it, the table header is drawn again just below the row. Column lines
 * come from GetRowColumns, which picks either every table column or the row's own list, with nulls
 * dropped and sorted left to right.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using System.Linq;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.PDF.Utils;
using ReportFramework.Utils;

namespace ReportFramework.Engine.PDF.Drawers
{
    public class TableRowDrawer : PDFReportDrawer
    {
        private AbstractTableRow _tableRowInfo;

        public TableRowDrawer(AbstractTableRow tableRowInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _tableRowInfo = tableRowInfo;
        }

        public TableRowDrawer(AbstractTableRow tableRowInfo, IReportInfo reportInfo, PDFReportPage page)
            : base(reportInfo)
        {
            _tableRowInfo = tableRowInfo;
        }

        public AbstractTableRow RowInfo
        {
            get
            {
                return _tableRowInfo;
            }
        }

        ~TableRowDrawer()
        {
            _tableRowInfo = null;
        }

        public override void Draw()
        {
            // The page is looked up from the row's location and height, and every later drawing
            // step uses it.
            PDFReportPage page = GetPage(_tableRowInfo.Location, _tableRowInfo.Height);

            List<AbstractLayoutItem> items = _tableRowInfo.Items;

            DrawRowBackground(page, this._tableRowInfo.BackColor);
            // The table-level flag gates all column lines. DrawRowColumns also checks the
            // row-level flag.
            if (_tableRowInfo.Table.ShowColumnLine)
            {
                DrawRowColumns(page, GetRowColumns());
            }

            Parallel<AbstractLayoutItem> async = new Parallel<AbstractLayoutItem>(false);

            // Items flagged IsNull are skipped. Every other item is drawn by the drawer
            // CreateDrawer returns for its component on this page.
            async.Foreach(items, item =>
                                     {
                                         if (!item.IsNull)
                                         {
                                             PDFReportDrawer drawer = (PDFReportDrawer)CreateDrawer(item.Component, page);
                                             drawer.Draw();
                                         }
                                     });

            if (_tableRowInfo.AppendTableHeader)
            {
                TableHeaderDrawer headerDrawer = new TableHeaderDrawer(this._tableRowInfo.Table, this.ReportInfo);
                // The header starts at the row's bottom edge (Y + Height) and uses the height the
                // table calculates for its header.
                headerDrawer.DrawAtLocation(new PointF(this._tableRowInfo.Location.X, this._tableRowInfo.Y + this._tableRowInfo.Height),
                    this._tableRowInfo.Table.CalculateHeaderHeight()
                    );
            }


        }





        private void DrawRowBackground(PDFReportPage page, Color backColor)
        {
            XPoint pageLocation = GetPageLocation(_tableRowInfo.Location);
            XRect backgroundRect = new XRect(pageLocation, _tableRowInfo.Size.ToXSize());

            double y2 = pageLocation.Y + _tableRowInfo.Size.Height;
            double x2 = pageLocation.X + _tableRowInfo.Size.Width;

            Engine.Abstraction.Styles.Border rowBorder = _tableRowInfo.Table.Border;

            XPen bottomLinePen = new XPen(rowBorder.Color.ToXColor(), rowBorder.Size);
            XGraphics graphics = page.Graphics;
            // A row whose colour equals Color.Transparent gets no fill, so whatever is already on
            // the page shows through.
            if (backColor != Color.Transparent)
            {
                graphics.DrawRectangle(new XSolidBrush(backColor.ToXColor()), backgroundRect);
            }

            // A single horizontal line along the row's bottom edge (y2) spans the row width. It
            // uses the table border's colour and size.
            if (IsLastRow() && _tableRowInfo.Table.ShowColumnLine)
            {
                var topLinePen = new XPen(rowBorder.Color.ToXColor(), rowBorder.Size);
                graphics.DrawLine(topLinePen, pageLocation.X, y2, x2, y2);
            }
        }

        private void DrawRowColumns(PDFReportPage page, List<AbstractTableColumn> columnList)
        {
            float rowHeight = _tableRowInfo.Size.Height;
            float rowWidth = _tableRowInfo.Size.Width;
            double rowY = GetPageLocation(_tableRowInfo.Location).Y;

            // Each column gets a vertical line at its left X spanning the row height. Its Y is
            // converted to page coordinates, while its X is used as stored.
            columnList.ForEach(column =>
                                   {
                                       XGraphics graphics = page.Graphics;
                                       Engine.Abstraction.Styles.Border rowBorder = column.Border;
                                       XPen columnLinePen = new XPen(rowBorder.Color.ToXColor(), rowBorder.Size);

                                       if (_tableRowInfo.ShowColumnLine)
                                       {
                                           graphics.DrawLine(columnLinePen, column.Location.X, rowY,
                                                             column.Location.X, rowY + rowHeight);


                                           // When the column is the first of the row's columns, a
                                           // second line is drawn one row width to its right,
                                           // which closes the row's right side.
                                           if (column.Equals(GetRowColumns().First()))
                                           {
                                              graphics.DrawLine(columnLinePen, column.Location.X + rowWidth, rowY,
                                                             column.Location.X + rowWidth, rowY + rowHeight);
                                          }
                                       }

                                       // Sub-columns are handled by the same method recursively,
                                       // so nested separators are drawn with the same rules.
                                       if (column.HasSubColumns)
                                       {
                                           DrawRowColumns(page, column.SubColumns);
                                       }
                                   });
        }

        private List<AbstractTableColumn> GetRowColumns()
        {
            // All table columns are used only when FillTable is false and no explicit list exists.
            // With FillTable true and an empty list, the result is empty and no column lines are
            // drawn.
            if ((_tableRowInfo.FillTable == false) && (_tableRowInfo.ToDrawColumnList.Count == 0))
            {
                return _tableRowInfo.Table.Columns;
            }
            else
            {
                return this.SortColumns(_tableRowInfo.ToDrawColumnList);
            }
        }

        private List<AbstractTableColumn> SortColumns(List<AbstractTableColumn> columns)
        {
            // Null entries are removed first, then the columns are ordered by ascending X.
            return columns.Where(p => p != null).OrderBy(p => p.X).ToList();

        }

        private bool IsLastRow()
        {
            // A row that breaks the page counts as the last row, which is what triggers the bottom
            // line in DrawRowBackground.
            if (_tableRowInfo.BreakPage)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }
}
