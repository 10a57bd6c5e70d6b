/*
 * Draws one table row with System.Drawing. Draw fills the row background and side borders, then
 * has a drawer created and run for each non-null layout item in the row. When the table shows
 * column lines, it then draws vertical separators for the row's columns, recursing into
 * sub-columns. FillTable and the row's ToDrawColumnList decide which columns are used.
 */
namespace ReportFramework.Engine.SysDrawing.Drawers {
    using System.Drawing;
    using System.Collections.Generic;
    using System.Linq;
    using ReportFramework;
    using SysDraw = System.Drawing;
    using ReportFramework.Engine.SysDrawing.Templates;
    using ReportFramework.Engine.Abstraction.Styles;
    using ReportFramework.Engine.Abstraction.Layouts;
    using ReportFramework.Engine.Abstraction.Components;
    using ReportFramework.Utils;
    
    
    
    
    public class TableRowDrawer : SDReportDrawer {
        
        private AbstractTableRow _tableRowInfo;
        public TableRowDrawer(AbstractTableRow tableRowInfo, IReportInfo reportInfo) : 
                base(reportInfo) {
            _tableRowInfo = tableRowInfo;
        }
        
        public TableRowDrawer(AbstractTableRow tableRowInfo, IReportInfo reportInfo, SDReportPage page) : 
                base(reportInfo, page) {
            _tableRowInfo = tableRowInfo;
        }
        
        ~TableRowDrawer() {
            _tableRowInfo = null;
        }
        
        public override void Draw() {
            SDReportPage page = GetPage(_tableRowInfo.Location, _tableRowInfo.Height);
            List<AbstractLayoutItem> list = _tableRowInfo.Items;
            DrawRowBackground(page, _tableRowInfo.BackColor);
            // Each item whose IsNull is false gets its own drawer from CreateDrawer on the same
            // page; items flagged null are skipped.
            new Parallel<AbstractLayoutItem>(false).Foreach(list, (item) => {
                        if ((item.IsNull == false)) {
                            SDReportDrawer compDrawer = CreateDrawer(item.Component, page);
                            compDrawer.Draw();
                        }
                    });
            // Column lines are drawn after the item loop, so they lie over the cell contents.
            if (_tableRowInfo.Table.ShowColumnLine) {
                DrawRowColumns(page, GetRowColumns());
            }
        }
        
        public AbstractTableRow RowInfo {
            get {
                return _tableRowInfo;
            }
        }
        
        /// <summary>
        /// Left and right borders go on every row, but the bottom border appears only when
        /// IsLastRow holds. The fill uses the row Size at the page location and is skipped for
        /// Transparent.
        /// </summary>
        private void DrawRowBackground(SDReportPage page, Color backColor) {
            PointF pgLocation = GetPageLocation(_tableRowInfo.Location);
            RectangleF rect = new RectangleF(pgLocation, _tableRowInfo.Size);
            float rowTop = pgLocation.Y;
            float rowBottom = (pgLocation.Y + _tableRowInfo.Height);
            float rowRight = (pgLocation.X + _tableRowInfo.Width);
            Border tableBorder = _tableRowInfo.Table.Border;
            Pen borderPen = new Pen(tableBorder.Color, tableBorder.Size);
            Graphics graphics = page.Graphics;
            if ((backColor != Color.Transparent)) {
                graphics.FillRectangle(new SolidBrush(backColor), rect);
            }
            graphics.DrawLine(borderPen, pgLocation.X, pgLocation.Y, pgLocation.X, rowBottom);
            graphics.DrawLine(borderPen, rowRight, pgLocation.Y, rowRight, rowBottom);
            if (IsLastRow()) {
                graphics.DrawLine(borderPen, pgLocation.X, rowBottom, rowRight, rowBottom);
            }
        }
        
        /// <summary>
        /// Each column gets a vertical line at its own X, from the row top down by the row height,
        /// in that column's border pen. Sub-columns recurse with the same row top and height, so
        /// nesting of any depth is covered. column.X is used as given, not passed through
        /// GetPageLocation.
        /// </summary>
        private void DrawRowColumns(SDReportPage page, List<AbstractTableColumn> columnList) {
            float rowHeight = _tableRowInfo.Height;
            float rowY = GetPageLocation(_tableRowInfo.Location).Y;
            columnList.ForEach(column => {
                        Graphics graphics = page.Graphics;
                        Border columnBorder = column.Border;
                        Pen pen = new Pen(columnBorder.Color, columnBorder.Size);
                        PointF p1 = new PointF(column.X, rowY);
                        PointF p2 = new PointF(p1.X, (p1.Y + rowHeight));
                        graphics.DrawLine(pen, p1, p2);
                        if (column.HasSubColumns) {
                            DrawRowColumns(page, column.SubColumns);
                        }
                    });
        }
        
        /// <summary>
        /// FillTable false with an empty ToDrawColumnList returns the table's columns in stored
        /// order. FillTable true with an empty list returns an empty list, so no column lines
        /// appear. Otherwise null entries are dropped and the rest ordered by X.
        /// </summary>
        private List<AbstractTableColumn> GetRowColumns() {
            if (((_tableRowInfo.FillTable == false) 
                        && (_tableRowInfo.ToDrawColumnList.Count == 0))) {
                return _tableRowInfo.Table.Columns;
            }
            return SortColumns(_tableRowInfo.ToDrawColumnList);
        }
        
        private List<AbstractTableColumn> SortColumns(List<AbstractTableColumn> columns) {
            return columns.Where(p => (p != null)).OrderBy(p => p.X).ToList();
        }
        
        /// <summary>
        /// A row counts as last only when its BreakPage flag is set, and that alone triggers the
        /// bottom border in DrawRowBackground.
        /// </summary>
        private bool IsLastRow() {
            if (_tableRowInfo.BreakPage) {
                return true;
            }
            return false;
        }
    }
}
