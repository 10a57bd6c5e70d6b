/*
 * Adds DataGridView helpers that clear the cell selection, move a column to another index while
 * keeping its cell values, and list columns in display order. ExtendedGridView calls the
 * index-based SwapColumns when a column header is dropped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velberel.UI.DataGridView
{
    public static class DataGridViewExtension
    {
        public static void UnselectAll(this System.Windows.Forms.DataGridView dataGrid)
        {
            // Clear all selected cells
            foreach (DataGridViewCell cell in dataGrid.SelectedCells)
            {
                cell.Selected = false;
            }
        }

        /// <summary>
        /// Only the source column moves: it is removed and a clone is inserted at targetIndex, so
        /// in columns A, B, C, D, moving index 0 to index 2 gives B, C, A, D.
        /// </summary>
        public static void SwapColumns(this System.Windows.Forms.DataGridView dataGrid, int sourceIndex, int targetIndex)
        {
            DataGridViewColumn sourceColumn = dataGrid.Columns[sourceIndex];
            // Values are buffered per row because removing the column discards its cells, and the
            // inserted clone starts with fresh cells.
            object[] SourceCellValues = new object[dataGrid.RowCount];

            // Capture the existing values in the column being moved.
            for (int i = 0; i < dataGrid.RowCount; i++)
            {
                // Null values are skipped here and again on restore, leaving those cells at the
                // clone's default value.
                if (dataGrid.Rows[i].Cells[sourceIndex].Value != null)
                    SourceCellValues[i] = dataGrid.Rows[i].Cells[sourceIndex].Value;
            }

            //Remove the column that is being moved
            dataGrid.Columns.RemoveAt(sourceIndex);

            DataGridViewColumn Column = null;
            Column = (DataGridViewColumn)sourceColumn.Clone();
            dataGrid.Columns.Insert(targetIndex, Column);
            Column.DisplayIndex = targetIndex;

            //Fill in the cells with the captured values
            for (int i = 0; i < dataGrid.RowCount; i++)
            {
                if (SourceCellValues[i] != null)
                    dataGrid.Rows[i].Cells[targetIndex].Value = SourceCellValues[i];
            }

            SourceCellValues = null;
            sourceColumn = null;
        }

        public static void SwapColumns(this System.Windows.Forms.DataGridView dataGrid, DataGridViewColumn sourceColumn, DataGridViewColumn targetColumn)
        {
            // The column objects are turned into their Index values at call time and then handled
            // by the index-based overload.
            SwapColumns(dataGrid, sourceColumn.Index, targetColumn.Index);
        }

        /// <summary>
        /// This function takes all the columns in the displayed grid and 
        /// returns them as an ordered list.
        /// </summary>
        public static List<DataGridViewColumn> GetOrderedColumns(this System.Windows.Forms.DataGridView dataGrid)
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();

            // Walking with GetFirstColumn and GetNextColumn and no state filter yields every
            // column in display order, which can differ from the Columns collection order after
            // headers are reordered.
            for (DataGridViewColumn column = dataGrid.Columns.GetFirstColumn(DataGridViewElementStates.None);
                column != null;
                column = dataGrid.Columns.GetNextColumn(column, DataGridViewElementStates.None, DataGridViewElementStates.None))
            {
                columns.Add(column);
            }

            return columns;
        }
    }
}
