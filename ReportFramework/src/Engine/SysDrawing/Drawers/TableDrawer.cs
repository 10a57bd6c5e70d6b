/*
 * Draws a table that has already been laid out: the header first, when shown, then each row
 * through TableRowDrawer. Rows are fed through the Parallel helper, and each row's own Table
 * supplies the alternate-row colours.
 */
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SysDrawing.Templates;
using ReportFramework.Utils;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class TableDrawer : SDReportDrawer
    {
        AbstractTable _tableInfo;

        public TableDrawer(AbstractTable tableInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _tableInfo = tableInfo;
        }

        public TableDrawer(AbstractTable tableInfo, IReportInfo reportInfo, SDReportPage page)
            : base(reportInfo, page)
        {
            _tableInfo = tableInfo;
        }

        ~TableDrawer()
        {
            _tableInfo = null;
        }

        public override void Draw()
        {
            // Dibujo la tabla en sí
            if (_tableInfo.ShowHeader)
            {
                TableHeaderDrawer hDrawer = new TableHeaderDrawer(_tableInfo, ReportInfo);
                hDrawer.Draw();
            }

            new Parallel<AbstractTableRow>(false).ForeachWithResults<object>(_tableInfo.Rows, null, (i, row, results) =>
            {
                AbstractTable table = row.Table;

                if (table.AlternateRowColor)
                {
                    // Example: index 0 gets OddBackColor and index 1 gets EvenBackColor, counting
                    // rows from one.
                    row.BackColor = (i % 2 != 0) ? table.EvenBackColor : table.OddBackColor;
                }

                TableRowDrawer drawer = new TableRowDrawer(row, ReportInfo);
                drawer.Draw();
            });
        }
    }
}
