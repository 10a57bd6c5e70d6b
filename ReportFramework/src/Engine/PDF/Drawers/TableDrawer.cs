/*
 * Draws a table into a PDF. The header is drawn first when it is shown, then each non-null row
 * through its own row drawer, then each table in PreHeadTables through a nested TableDrawer. Row
 * drawers and nested table drawers are built with the report info only, not with this drawer's
 * page.
 */
namespace ReportFramework.Engine.PDF.Drawers {
    using System.Collections.Generic;
    using System.Linq;
    using ReportFramework.Utils;
    using PdfSharp.Drawing;
    using PdfSharp.Pdf;
    using ReportFramework;
    using SysDraw = System.Drawing;
    using ReportFramework.Engine.PDF.Templates;
    using ReportFramework.Engine.Abstraction.Components;
    
    
    
    public class TableDrawer : PDFReportDrawer {
        
        private AbstractTable _tableInfo;
        public TableDrawer(AbstractTable tableInfo, IReportInfo reportInfo) : 
                base(reportInfo) {
            _tableInfo = tableInfo;
        }
        
        public TableDrawer(AbstractTable tableInfo, IReportInfo reportInfo, PDFReportPage page) : 
                base(reportInfo, page) {
            _tableInfo = tableInfo;
        }
        
        ~TableDrawer() {
            _tableInfo = null;
        }
        
        public override void Draw() {
            if (_tableInfo.ShowHeader) {
                TableHeaderDrawer tableHeaderDrawer = new TableHeaderDrawer(_tableInfo, ReportInfo);
                tableHeaderDrawer.Draw();
            }
            AbstractTableRow[] rows = GetPrintingRows();
            // The index counts only the non-null rows, starting at 0. Row 0 gets OddBackColor and
            // row 1 gets EvenBackColor, and a removed null row does not shift the stripes.
            new Parallel<AbstractTableRow>(false).ForeachWithResults<object>(rows, null, (i, row, results) => {
                        AbstractTable table = row.Table;
                        // Striping needs both the row's own table and the row to allow it;
                        // otherwise the row keeps its BackColor.
                        if ((table.AlternateRowColor && row.UseAlternateRowColor)) {
                            row.BackColor = (((i % 2) 
                                        != 0) ? table.EvenBackColor : table.OddBackColor);
                        }
                        TableRowDrawer rowDrawer = new TableRowDrawer(row, ReportInfo);
                        rowDrawer.Draw();
                    });
            foreach (AbstractTable table in _tableInfo.PreHeadTables) {
                TableDrawer innerTableDraw = new TableDrawer(table, ReportInfo);
                innerTableDraw.Draw();
            }
        }
        
        private AbstractTableRow[] GetPrintingRows() {
            // Null entries in Rows are dropped, so nothing is drawn for them.
            List<AbstractTableRow> rows = _tableInfo.Rows.Where(p => (p != null)).ToList();
            return rows.ToArray();
        }
    }
}
