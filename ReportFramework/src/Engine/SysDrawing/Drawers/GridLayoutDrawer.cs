/*
 * Draws a grid layout with System.Drawing. It walks the grid row by row and, within each row,
 * column by column. Empty NullItem cells are skipped. Each component is handed to a drawer from
 * CreateDrawer, created without a page argument. A spanning cell is drawn once, from its origin
 * slot, because the grid stores no items for the cells it covers.
 */
using ReportFramework.Engine.SVG.Drawers;
using ReportFramework.Engine.SysDrawing.Templates;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;

using ReportFramework.Utils;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class GridLayoutDrawer : SDReportDrawer
    {
        private AbstractGridLayout _layoutInfo;

        public GridLayoutDrawer(AbstractGridLayout layoutInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _layoutInfo = layoutInfo;
        }
        public GridLayoutDrawer(AbstractGridLayout layoutInfo, IReportInfo reportInfo, SDReportPage page)
            : base(reportInfo, page)
        {
            _layoutInfo = layoutInfo;
        }

        #region Destructor
        ~GridLayoutDrawer()
        {
            _layoutInfo = null;
        }
        #endregion

        public override void Draw()
        {
            //For each row of the grid draw the component
            var columnCount = _layoutInfo.ColumnCount;
            var rowCount = _layoutInfo.RowCount;
            // Row-major order: every column of row 0 is drawn before row 1.
            for (var rindex = 0; rindex < rowCount; rindex++)
            {
                for(var cindex=0; cindex < columnCount; cindex++)
                {
                    // The row index goes first here, because ItemAt takes the row before the
                    // column.
                    var component = _layoutInfo.ItemAt(rindex, cindex);
                    if (component.IsNull)
                    {
                        continue;
                    }
                    // No page is passed, so the drawer's own overload decides which page is used.
                    var drawer = (SDReportDrawer) CreateDrawer(component.Component);
                    drawer.Draw();
                }
            }
        }
    }
}
