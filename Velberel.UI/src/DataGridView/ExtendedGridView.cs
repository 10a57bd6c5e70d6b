/*
 * Adds drag-and-drop reordering of columns (by header) and rows (by selected rows) to the standard
 * grid. A single left press on a non-frozen column header, or on an already selected row, starts a
 * Move drag with the column or the selected rows as the payload. During the drag, OnDragOver
 * records the hovered index and invalidates the grid, and OnCellPainting draws a red or blue
 * marker at that index. OnDragDrop then moves the column through SwapColumns or reinserts the rows
 * at the drop index, and finally raises DragDropCompleted. The private fields carry the drag state
 * across these handlers, and nothing happens unless AllowDrop is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Velberel.UI.DataGridView
{
    public class ExtendedGridView : System.Windows.Forms.DataGridView
    {
        #region Private Enums
        /// <summary>
        /// Chooses which hover marker and which drop handling apply; None means neither the column
        /// branch nor the row branch runs.
        /// </summary>
        enum DragDropOperationType
        {
            Row = 0,
            Column = 1,
            None = 3
        }
        #endregion

        #region Private Fields
        private Rectangle DragDropRectangle;
        /// <summary>
        /// Column or row index under the initial press; on a column drop it is the column that gets
        /// moved.
        /// </summary>
        private int DragDropSourceIndex;
        /// <summary>
        /// Column or row index under the drop point; in a row drop it advances by one as each
        /// dragged row is inserted.
        /// </summary>
        private int DragDropTargetIndex;
        /// <summary>
        /// Column or row currently hovered during a drag; -1 means OnCellPainting draws no marker.
        /// </summary>
        private int DragDropCurrentIndex = -1;
        private DragDropOperationType DragDropType = DragDropOperationType.None;
        #endregion

        #region Public Events
        /// <summary>
        /// Raised at the end of every OnDragDrop, whether or not a column or row was actually
        /// moved.
        /// </summary>
        public event EventHandler DragDropCompleted;
        #endregion

        #region Public Properties
        /// <summary>
        /// Both flags default to true in the constructor, but OnMouseDown checks AllowDrop first,
        /// so they only matter when AllowDrop is set.
        /// </summary>
        public bool AllowDragAndDropColumns { get; set; }
        public bool AllowDragAndDropRows { get; set; }
        #endregion

        #region Methods
        public ExtendedGridView()
        {
            AllowDragAndDropColumns = true;
            AllowDragAndDropRows = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Double-clicks go straight to the base grid, so default double-click handling such as
            // editing is untouched.
            if (e.Clicks > 1)
            {
                base.OnMouseDown(e);
                return;
            }

            if (this.AllowDrop)
            {
                HitTestInfo info = this.HitTest(e.X, e.Y);

                // A hit with both indices at -1, such as a blank area or the top-left header cell,
                // gets only the default handling.
                if (info.RowIndex > -1 || info.ColumnIndex > -1)
                {
                    if (info.Type == DataGridViewHitTestType.ColumnHeader 
                        && AllowDragAndDropColumns)
                    {
                        // Frozen columns are never dragged; pressing their header gets the base
                        // behavior instead.
                        if (Columns[info.ColumnIndex].Frozen == false)
                        {
                            Size dragSize = SystemInformation.DragSize;
                            // The rectangle uses the system drag size and is centred on the press
                            // point.
                            this.DragDropRectangle = new Rectangle(new Point(e.X - (dragSize.Width / 2), 
                                e.Y - (dragSize.Height / 2)), dragSize);
                            this.DragDropSourceIndex = this.HitTest(e.X, e.Y).ColumnIndex;
                            DragDropType = DragDropOperationType.Column;
                            this.DoDragDrop(this.Columns[info.ColumnIndex], DragDropEffects.Move);
                        }
                        else
                        {
                            base.OnMouseDown(e);
                        }
                    }
                    else if (info.RowIndex > -1)
                    {
                        // A row drag starts only from a row that is already selected; a press on
                        // an unselected row reaches the base grid's normal click handling.
                        if (this.SelectedRows.Contains(this.Rows[info.RowIndex]) 
                            && AllowDragAndDropRows)
                        {
                            Size dragSize = SystemInformation.DragSize;
                            this.DragDropRectangle = new Rectangle(
                                new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), 
                                dragSize);

                            this.DragDropSourceIndex = this.HitTest(e.X, e.Y).RowIndex;

                            // The selected rows are copied into a list, in SelectedRows
                            // enumeration order, so the drop handler can move them as a group.
                            List<DataGridViewRow> selectedRows 
                                = new List<DataGridViewRow>(this.SelectedRows.Count);

                            foreach (DataGridViewRow row in this.SelectedRows)
                            {
                                selectedRows.Add(row);
                            }

                            DragDropType = DragDropOperationType.Row;
                            this.DoDragDrop(selectedRows, DragDropEffects.Move);
                        }
                        else
                        {
                            base.OnMouseDown(e);
                        }
                    }
                }
                else
                {
                    base.OnMouseDown(e);
                }
            }
            else
            {
                base.OnMouseDown(e);
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            if (AllowDrop)
            {
                // Reporting Move here is what lets OnDragDrop pass its Effect check.
                e.Effect = DragDropEffects.Move;
                // Drag coordinates arrive in screen space, so they are converted to client
                // coordinates before hit testing.
                HitTestInfo info = this.HitTest((PointToClient(new Point(e.X,e.Y))).X, (PointToClient(new Point(e.X,e.Y))).Y);

                if (DragDropType == DragDropOperationType.Column)
                {
                    // The grid is invalidated only when the hovered index changes, not on every
                    // mouse move.
                    if (this.DragDropCurrentIndex != info.ColumnIndex)
                    {
                        this.DragDropCurrentIndex = info.ColumnIndex;
                        if (this.DragDropCurrentIndex > -1 && (this.SelectionMode == DataGridViewSelectionMode.FullColumnSelect
                            || this.SelectionMode == DataGridViewSelectionMode.ColumnHeaderSelect))
                        {
                            // Where columns can be selected, the hovered column alone is also
                            // selected as extra visual feedback.
                            this.ClearSelection();
                            this.Columns[this.DragDropCurrentIndex].Selected = true;
                        }
                        this.Invalidate();
                    }
                }
                else if (DragDropType == DragDropOperationType.Row)
                {
                    if (this.DragDropCurrentIndex != info.RowIndex)
                    {
                        this.DragDropCurrentIndex = info.RowIndex;
                        this.Invalidate();
                    }
                }
            }

            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (AllowDrop && drgevent.Effect == DragDropEffects.Move)
            {
                Point ClientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));

                if (this.DragDropType == DragDropOperationType.Column)
                {
                    this.DragDropTargetIndex = this.HitTest(ClientPoint.X, ClientPoint.Y).ColumnIndex;

                    // A drop outside any column or on a frozen column leaves the drag type and the
                    // hover index unchanged.
                    if (this.DragDropTargetIndex > -1
                        && this.DragDropCurrentIndex < this.ColumnCount
                        && this.Columns[this.DragDropTargetIndex].Frozen == false)
                    {
                        this.DragDropCurrentIndex = -1;
                        // SwapColumns removes the source column and inserts a copy at the target
                        // index, carrying the cell values along.
                        DataGridViewExtension.SwapColumns(this, this.DragDropSourceIndex, this.DragDropTargetIndex);
                        this.DragDropType = DragDropOperationType.None;
                    }
                }
                else if (this.DragDropType == DragDropOperationType.Row)
                {
                    this.DragDropTargetIndex = this.HitTest(ClientPoint.X, ClientPoint.Y).RowIndex;

                    // Data of another kind, dropped while a row drag that ended elsewhere left its
                    // type behind, moves no row.
                    if (this.DragDropTargetIndex > -1
                        && this.DragDropCurrentIndex < this.RowCount
                        && drgevent.Data.GetDataPresent(typeof(List<DataGridViewRow>)))
                    {
                        this.DragDropCurrentIndex = -1;
                        // The payload is the row list that OnMouseDown built.
                        List<DataGridViewRow> rows = drgevent.Data.GetData(typeof(List<DataGridViewRow>)) as List<DataGridViewRow>;

                        // Each row is removed and reinserted at the running target index, which
                        // then grows by one; for example, two rows dropped on row 5 land at 5 and
                        // 6, each left selected.
                        foreach (DataGridViewRow row in rows)
                        {
                            this.Rows.Remove(row);
                            this.Rows.Insert(this.DragDropTargetIndex, row);
                            this.Rows[this.DragDropTargetIndex].Selected = true;
                            this.DragDropTargetIndex++;
                        }
                    }

                    // Unlike the column branch, the row type is reset even when the drop missed
                    // every row.
                    this.DragDropType = DragDropOperationType.None;
                }
            }

            base.OnDragDrop(drgevent);

            if (DragDropCompleted != null)
            {
                DragDropCompleted(this, new EventArgs());
            }
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // A marker is painted only while OnDragOver has set a hovered index.
            if (this.DragDropCurrentIndex > -1)
            {
                if (DragDropType == DragDropOperationType.Column)
                {
                    if (e.ColumnIndex == this.DragDropCurrentIndex
                        && this.DragDropCurrentIndex < this.ColumnCount)
                    {
                        // A 3-pixel red vertical line just left of each cell in the hovered column
                        // shows where the column will be placed.
                        Point Start = new Point(e.CellBounds.Left - 1, e.CellBounds.Top);
                        Point End = new Point(e.CellBounds.Left - 1, e.CellBounds.Bottom);
                        Pen LeaderPen = new Pen(Color.Red, 3);
                        e.Graphics.DrawLine(LeaderPen, Start, End);
                    }
                }
                else if (DragDropType == DragDropOperationType.Row)
                {
                    if (e.RowIndex == this.DragDropCurrentIndex
                        && this.DragDropCurrentIndex < this.RowCount)
                    {
                        // A 3-pixel blue horizontal line along the top edge of each cell in the
                        // hovered row shows the insertion point.
                        Point Start = new Point(e.CellBounds.Left, e.CellBounds.Top - 1);
                        Point End = new Point(e.CellBounds.Right, e.CellBounds.Top - 1);
                        Pen LeaderPen = new Pen(Color.Blue, 3);
                        e.Graphics.DrawLine(LeaderPen, Start, End);
                    }
                }
            }

            base.OnCellPainting(e);
        }
        #endregion
    }
}
