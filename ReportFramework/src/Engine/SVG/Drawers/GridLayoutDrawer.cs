/*
 * Draws a grid layout in SVG output by creating a drawer for the component in each filled cell and
 * running it straight away.
 */
using System;

using ReportFramework.Engine.Abstraction.Layouts;

namespace ReportFramework.Engine.SVG.Drawers
{
    public class GridLayoutDrawer : SVGReportDrawer
    {
#region Variables

        private AbstractGridLayout _layoutInfo;

#endregion

#region Constraction & Dispose

        public GridLayoutDrawer(AbstractGridLayout layoutInfo, IReportInfo reportInfo)
            : base( reportInfo )
        {
            _layoutInfo = layoutInfo;
        }

        public GridLayoutDrawer(AbstractGridLayout layoutInfo, IReportInfo reportInfo, Templates.SVGReportPage page)
            : base( reportInfo, page )
        {
            _layoutInfo = layoutInfo;
        }

        ~GridLayoutDrawer()
        {
            _layoutInfo = null;
        }

#endregion

#region Drawing

        public override void Draw()
        {
            Int32 nColumns = _layoutInfo.ColumnCount;
            // Cells are visited row by row, left to right within a row, so drawing order follows
            // that sequence; empty cells are skipped.
            for(Int32 nRow = 0, nRowTotal = _layoutInfo.RowCount; nRow < nRowTotal; nRow++)
            {
                for(Int32 nCol = 0; nCol < nColumns; nCol++)
                {
                    AbstractGridLayoutItem layout_item = _layoutInfo.ItemAt(nRow, nCol);
                    if( layout_item.IsNull )continue;

                    // The cast throws InvalidCastException if the created drawer is not an
                    // SVGReportDrawer.
                    SVGReportDrawer drawer = (SVGReportDrawer)CreateDrawer( layout_item.Component );
                    drawer.Draw();
                }
            }
        }

#endregion
    }
}
