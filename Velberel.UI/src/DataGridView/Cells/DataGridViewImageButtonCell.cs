/*
 * A grid button cell that draws an image on its button: the hot image while the mouse is over the
 * cell, the disabled image when the cell is read-only, and the normal image otherwise (the normal
 * one also stands in for a missing hot or disabled image). Rows may share one cell, so the hot
 * state is kept as the index of the row under the mouse.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velberel.UI.DataGridView.Cells
{
    public class DataGridViewImageButtonCell : DataGridViewButtonCell
    {
        private int hotRowIndex = -1;

        public Image ButtonImageHot { get; set; }
        public Image ButtonImageNormal { get; set; }
        public Image ButtonImageDisabled { get; set; }

        /// <summary>
        /// New rows get their cells by cloning the column's template, so the images go along.
        /// </summary>
        public override object Clone()
        {
            DataGridViewImageButtonCell cell = (DataGridViewImageButtonCell)base.Clone();
            cell.ButtonImageHot = this.ButtonImageHot;
            cell.ButtonImageNormal = this.ButtonImageNormal;
            cell.ButtonImageDisabled = this.ButtonImageDisabled;
            return cell;
        }

        protected override void OnMouseEnter(int rowIndex)
        {
            base.OnMouseEnter(rowIndex);
            hotRowIndex = rowIndex;
            this.DataGridView.InvalidateCell(this.ColumnIndex, rowIndex);
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            base.OnMouseLeave(rowIndex);
            hotRowIndex = -1;
            this.DataGridView.InvalidateCell(this.ColumnIndex, rowIndex);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            Image image = this.ButtonImageNormal;
            if ((elementState & DataGridViewElementStates.ReadOnly) != 0 && this.ButtonImageDisabled != null)
                image = this.ButtonImageDisabled;
            else if (rowIndex == hotRowIndex && this.ButtonImageHot != null)
                image = this.ButtonImageHot;

            if (image == null || (paintParts & DataGridViewPaintParts.ContentForeground) == 0)
                return;

            graphics.DrawImage(image, cellBounds.X + (cellBounds.Width - image.Width) / 2, cellBounds.Y + (cellBounds.Height - image.Height) / 2, image.Width, image.Height);
        }
    }
}
